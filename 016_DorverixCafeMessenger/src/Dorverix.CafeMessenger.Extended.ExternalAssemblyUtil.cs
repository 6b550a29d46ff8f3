/*
 * Reflection helpers that act on an object's public members by name at runtime: they attach event
 * handlers, invoke methods and read properties. Each helper looks up the member on the target's
 * runtime type on every call and passes the arguments straight to the reflected member.
 */
using System;
using System.Reflection;

namespace Dorverix.CafeMessenger
{
    class ExternalAssemblyUtil
    {
        public static void AddEventHandler(object target, string eventName, Delegate handler)
        {
            // The handler is removed before it is added, so calling this again with the same
            // delegate leaves it attached once instead of twice.
            target.GetType().GetEvent(eventName).RemoveEventHandler(target, handler);
            target.GetType().GetEvent(eventName).AddEventHandler(target, handler);
        }

        public static object CallMethod(object target, string methodName, params object[] parameters)
        {
            return target.GetType().GetMethod(methodName).Invoke(target, parameters);
        }

        public static object CallMethod(object target, string methodName)
        {
            // Only this overload checks for a null target, and it returns null in that case.
            if (target == null)
                return null;

            return target.GetType().GetMethod(methodName).Invoke(target, new object[]{});
        }

        public static object CallProperty(object target, string propertyName, params object[] indexs)
        {
            return target.GetType().GetProperty(propertyName).GetValue(target, indexs);
        }

        public static object CallProperty(object target, string propertyName)
        {
            return target.GetType().GetProperty(propertyName).GetValue(target, null);
        }
    }
}
