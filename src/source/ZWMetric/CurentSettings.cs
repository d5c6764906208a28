/*
 * Loads default settings from ZWMetric.ini in the application folder, then applies the current
 * drawing's settings on top through Update. Each new instance rereads both sources.
 */
using ZWLibrary;

namespace ZWMetric
{
    public class CurentSettings
    {

        private Settings _sets;

        public CurentSettings()
        {
            // On a new instance _sets is still null, so the defaults are always loaded here.
            if (!isInitialized())
                init();
            initFromThisDrawing();
        }

        private bool isInitialized()
        {
            if (_sets == null) return false;
            return _sets.SectionsCount() > 0;
        }

        private void init()
        {
            initFromDefaults();
        }

        private void initFromDefaults()
        {
			SettingsINIReader iniR = new SettingsINIReader(System.IO.Path.Combine(ZWMetricApp.Path, "ZWMetric.ini"));
			_sets = iniR.Get();
        }

        private void initFromThisDrawing()
        {
            SettingsDWGReader dwgR = new SettingsDWGReader();
            Settings sets = dwgR.Get();
            if (_sets == null) _sets = new Settings();
            _sets.Update(sets);
        }

        public Settings Get()
        {
            return _sets;
        }
    }
}
