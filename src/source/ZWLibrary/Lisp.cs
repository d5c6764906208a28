/*
 * Evaluates a LISP expression string inside the host CAD process through a native call. It returns
 * the result as a ResultBuffer, or null when there is no result or any step fails.
 */
using System;
using System.Runtime.InteropServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ZWLibrary
{
    public class Lisp
    {
		[DllImport("zwcad.exe", EntryPoint = "zcedEvaluateLisp", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		private static extern int zcedEvaluateLisp(string arg, out System.IntPtr result);

		[DllImport("zwcad.exe", EntryPoint = "zcedInvoke", CallingConvention = CallingConvention.Cdecl)]
		private static extern int zcedInvoke(System.IntPtr args, out System.IntPtr result);
		internal static ResultBuffer Run(string arg)
        {
            try
            {
				System.IntPtr ptr = System.IntPtr.Zero;
				// The native status code is ignored, and only a non-zero result pointer counts as
				// success; the wrapper is created to own and free that native buffer.
				zcedEvaluateLisp(arg, out ptr);
				if (ptr != System.IntPtr.Zero)
				{
					try
					{
						return DisposableWrapper.Create(typeof(ResultBuffer), ptr, true) as ResultBuffer;
					}
					catch
					{
						return null;
					}
				}
			}
			catch (System.Exception e)
            {
                ZWPrinter.Print(e);
            }
            return null;
        }
    }
}
