/*
 * Lazily created shared instance per type T; Clear resets the slot to default(T), so for reference
 * types the next Instance access builds a fresh object.
 */
using System;

namespace com.game.module.test
{
    public class Singleton<T> : IClear where T : new()
    {
        protected Singleton()
        {
        }

        public static T Instance
        {
            get
            {
                if (Singleton<T>.instance == null)
                {
                    Singleton<T>.instance = Activator.CreateInstance<T>();
                }
                return Singleton<T>.instance;
            }
        }

        public virtual void Clear()
        {
            Singleton<T>.instance = default(T);
        }

        /// <summary>
        /// For reference types, default(T) is null, so the field initializer already creates an
        /// instance.
        /// </summary>
        public static T instance = (default(T) == null) ? Activator.CreateInstance<T>() : default(T);
    }
}
