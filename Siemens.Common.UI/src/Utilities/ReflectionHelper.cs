/*
 * Calls a public method by name on a FrameworkElement's DataContext through reflection. When the
 * element, its DataContext, the name or the method is missing, it writes a trace line and returns
 * instead of throwing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Siemens.Common.UI.Utilities
{
    public static class ReflectionHelper
    {
        public static void CallMethod(FrameworkElement fe, string methodName)
        {
            if (fe == null)
            {
                Trace("FrameworkElement is null.");
                return;
            }
            if (fe.DataContext == null)
            {
                Trace("DataContext is null.");
                return;
            }
            if (string.IsNullOrEmpty(methodName))
            {
                Trace("method name is empty or null.");
                return;
            }

            // The empty type array limits the lookup to a public overload with no parameters; its
            // return value is discarded.
            var method = fe.DataContext.GetType().GetMethod(methodName, new Type[] {});
            if (method == null)
            {
                Trace("method not found.");
                return;
            }
            method.Invoke(fe.DataContext, null);
        }

        public static object CallMethod(FrameworkElement fe, string methodName, params object[] list)
        {
            if (fe == null)
            {
                Trace("FrameworkElement is null.");
                return null;
            }
            if (fe.DataContext == null)
            {
                Trace("DataContext is null.");
                return null;
            }
            if (string.IsNullOrEmpty(methodName))
            {
                Trace("method name is empty or null.");
                return null;
            }
            // Looks up by name alone, which throws AmbiguousMatchException when the type has more
            // than one public overload of that name.
            var method = fe.DataContext.GetType().GetMethod(methodName);
            if (method == null)
            {
                Trace("method not found.");
                return null;
            }
            // Only the count is compared, not the types: a method taking (int, string) called with
            // two strings passes this check, and Invoke then throws. A null result means either a
            // failed check or a method that returned null or nothing.
            if (method.GetParameters().Count() != list.Count())
            {
                Trace("method parameter count does not match.");
                return null;
            }
            return method.Invoke(fe.DataContext, list);
        }

        private static void Trace(string message)
        {
            System.Diagnostics.Trace.WriteLine("ReflectionHelper error: Attempt to call ViewModel method failed;" +
                                               message);
        }
    }
}
