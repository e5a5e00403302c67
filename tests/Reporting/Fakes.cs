using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using Reporting;

namespace Tests.Reporting
{
    /// <summary>
    /// Data sources for the exporters: a delegate of any type that fills its out strings with the
    /// text and its other out values with zero, a count and a record kind; and a runner that closes the message boxes an
    /// exporter shows on failure and keeps their texts.
    /// </summary>
    static class Fakes
    {
        public static T Empty<T>(string text = "") where T : class
        {
            MethodInfo invoke = typeof(T).GetMethod("Invoke");
            var parameters = Array.ConvertAll(invoke.GetParameters(), p => Expression.Parameter(p.ParameterType, p.Name));
            var body = new List<Expression>();
            foreach (ParameterExpression p in parameters)
                if (p.IsByRef)
                    body.Add(Expression.Assign(p, p.Type == typeof(string) ? (Expression)Expression.Constant(text) : Expression.Default(p.Type)));
            body.Add(Expression.Default(invoke.ReturnType));
            return Expression.Lambda<T>(Expression.Block(body), parameters).Compile();
        }

        public static MeasurementCountGetter Count(int n) => (out int count) => count = n;

        public static MeasurementStateGetter Kind(int kind) => (int index, out int type, out int state) => { type = kind; state = 0; };

        /// <summary>Runs the job on this thread; a timer closes each message box it opens.</summary>
        public static List<string> ClosingMessageBoxes(Action job)
        {
            var texts = new List<string>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        texts.Add(text == null ? form.Text : (string)text.GetValue(form));
                        form.Close();
                        break;
                    }
                };
                timer.Start();
                job();
            }
            return texts;
        }
    }
}
