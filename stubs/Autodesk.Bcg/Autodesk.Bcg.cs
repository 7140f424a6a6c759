// Stand-in of Autodesk's Bcg framework (namespace Autodesk.Bcg): the execution context a host creates,
// the application entry point and argument guards, with only the members the Management client calls.
using System;
using System.Collections.Generic;
using Unity;

namespace Autodesk.Bcg
{
    public interface IExecutionContext
    {
        IUnityContainer Container { get; }
    }

    public class DefaultExecutionContext : IExecutionContext
    {
        public IUnityContainer Container { get; } = new UnityContainer();
    }

    public interface IApplication
    {
        void Initialize(IExecutionContext context, IDictionary<string, object> properties);
    }

    public static class Guard
    {
        public static void IsNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }

        public static void IsEmpty(Guid value, string name)
        {
            IsTrue(value == Guid.Empty, name);
        }

        public static void IsNullOrWhiteSpace(string value, string name)
        {
            IsTrue(string.IsNullOrWhiteSpace(value), name);
        }

        public static void IsTrue(bool condition, string name)
        {
            if (condition)
            {
                throw new ArgumentException(name + " is missing or invalid.", name);
            }
        }
    }
}
