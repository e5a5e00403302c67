using System;
using System.Reflection;
using App;
using Resco.Controls.CommonControls;

namespace Tests.App
{
    /// <summary>Drives a dialog's own handlers and reads its fields, as a tap or a key would.</summary>
    internal static class DialogDriver
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Runs the named method with the given arguments; given none, a handler gets
        /// (null, EventArgs.Empty).</summary>
        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return Invoke(target, method, args);
            }
            catch (MissingMethodException) when (args.Length == 0)
            {
                return Invoke(target, method, new object[] { null, EventArgs.Empty });
            }
        }

        private static object Invoke(object target, string method, object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo m in type.GetMethods(Any | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method && m.GetParameters().Length == args.Length)
                    {
                        try
                        {
                            return m.Invoke(target, args);
                        }
                        catch (TargetInvocationException e)
                        {
                            throw e.InnerException;
                        }
                    }
                }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        /// <summary>Types text into the dialog's text box of that name.</summary>
        public static void Type(object dialog, string box, string text)
        {
            Field<TouchTextBox>(dialog, box).Text = text;
        }

        /// <summary>Types a point's name into the screen's point field and leaves it, as a user
        /// moving on would.</summary>
        public static void Pick(object screen, string field, string name)
        {
            CurveSeries box = Field<CurveSeries>(screen, field);
            box.Text = name;
            Call(box, "OnLeave", EventArgs.Empty);
        }

        public static T Field<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(target);
                }
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }
    }
}
