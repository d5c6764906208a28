// Plain stand-in for ZWCAD's .NET API (ZwManaged), written from this project's calls: it is not ZWCAD.
using System;

namespace ZwSoft.ZwCAD.Runtime
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
        {
            GlobalName = globalName;
        }

        public string GlobalName { get; }
    }

    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    public enum ErrorStatus
    {
        NullObjectId,
        KeyNotFound
    }

    public class DisposableWrapper : IDisposable
    {
        // Wraps an object of ZWCAD's own memory, which only ZWCAD (its LISP engine here) hands out.
        public static DisposableWrapper Create(Type type, IntPtr unmanagedPointer, bool autoDelete)
        {
            throw new NotSupportedException("The stand-in holds no unmanaged ZWCAD objects.");
        }

        /// <summary>
        /// Does nothing in this stub; ZWCAD's Dispose frees the wrapped native object.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
