using System;
using System.Collections.Generic;

namespace myBoard.Framework
{
    /// <summary>
    /// One instance of each type, made on the first request.
    /// </summary>
    public static class SingletonFactory
    {
        private static Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public static T GetInstance<T>() where T : new()
        {
            lock (_instances)
            {
                if (!_instances.ContainsKey(typeof(T)))
                    _instances[typeof(T)] = new T();
                return (T)_instances[typeof(T)];
            }
        }
    }
}
