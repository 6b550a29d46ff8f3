namespace Dorverix.CafeMessenger.Remote
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Late-bound access to the CafeRemote client (CafeRemote.Client.dll beside the program): its
    /// objects are created and their members reached by name.
    /// </summary>
    internal static class RemoteManager
    {
        const string ClientAssembly = "CafeRemote.Client";

        /// <summary>
        /// A screen share client owned by owner (its constructor is internal to CafeRemote.Client):
        /// a host (StartDisplayShare) or a viewer (JoinDispShare) of a relay room.
        /// </summary>
        internal static object CreateScreenShareClient(Control owner)
        {
            Type type = Assembly.Load(ClientAssembly).GetType("CafeRemote.Client.ScreenShare.ScreenShareClient", true);
            return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { owner }, null);
        }

        internal static object CallProperty(object target, string name)
        {
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property == null)
                throw new MissingMemberException(target.GetType().FullName, name);
            return property.GetValue(target, null);
        }

        internal static void SetProperty(object target, string name, object value)
        {
            target.GetType().GetProperty(name).SetValue(target, value, null);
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
