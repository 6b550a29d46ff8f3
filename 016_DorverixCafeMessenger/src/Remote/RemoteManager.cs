namespace Dorverix.CafeMessenger.Remote
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Late-bound access to a remote-control agent object: its members are reached by name.
    /// </summary>
    internal static class RemoteManager
    {
        internal static object CallProperty(object target, string name)
        {
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property == null)
                throw new MissingMemberException(target.GetType().FullName, name);
            return property.GetValue(target, null);
        }

        /// <summary>Closes the agent (its Close method) and disposes it.</summary>
        internal static void CloseRemoteControl(object target)
        {
            MethodInfo close = target.GetType().GetMethod("Close", Type.EmptyTypes);
            if (close != null)
                close.Invoke(target, null);

            IDisposable disposable = target as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }
    }
}
