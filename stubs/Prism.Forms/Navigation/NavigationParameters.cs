// Stand-in for Prism.Forms (not served here): only the members PelsaTo uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Prism.Navigation
{
    /// <summary>
    /// Values handed from one page to the next.
    /// </summary>
    public interface INavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        int Count { get; }

        object this[string key] { get; }

        void Add(string key, object value);

        bool ContainsKey(string key);

        /// <summary>The value under <paramref name="key"/>, or default(T) when there is none.</summary>
        T GetValue<T>(string key);

        bool TryGetValue<T>(string key, out T value);
    }

    /// <summary>
    /// Ordered key/value pairs; keys compare ordinally. Also carries the navigation mode.
    /// </summary>
    public class NavigationParameters : INavigationParameters
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        public NavigationParameters()
        {
        }

        /// <summary>Reads a query string such as "a=1&amp;b=x" (a leading '?' is allowed).</summary>
        public NavigationParameters(string query)
        {
            if (string.IsNullOrEmpty(query))
            {
                return;
            }

            foreach (string pair in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string key = equals < 0 ? pair : pair.Substring(0, equals);
                string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
                Add(Uri.UnescapeDataString(key), Uri.UnescapeDataString(value));
            }
        }

        public int Count => _entries.Count;

        public object this[string key]
        {
            get
            {
                int index = IndexOf(key);
                return index < 0 ? null : _entries[index].Value;
            }
        }

        /// <summary>New, Back... as set by the navigation that handed these parameters over.</summary>
        internal NavigationMode Mode { get; set; } = NavigationMode.New;

        public void Add(string key, object value)
        {
            _entries.Add(new KeyValuePair<string, object>(key, value));
        }

        public bool ContainsKey(string key)
        {
            return IndexOf(key) >= 0;
        }

        public T GetValue<T>(string key)
        {
            int index = IndexOf(key);
            if (index < 0)
            {
                return default;
            }

            if (!TryConvert(_entries[index].Value, out T value))
            {
                throw new InvalidCastException($"Navigation parameter '{key}' holds {_entries[index].Value.GetType()}, not {typeof(T)}.");
            }

            return value;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            int index = IndexOf(key);
            if (index >= 0 && TryConvert(_entries[index].Value, out value))
            {
                return true;
            }

            value = default;
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>A copy holding the same values, for one navigation.</summary>
        internal static NavigationParameters CopyOf(INavigationParameters parameters)
        {
            var copy = new NavigationParameters();
            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> entry in parameters)
                {
                    copy.Add(entry.Key, entry.Value);
                }
            }

            return copy;
        }

        private int IndexOf(string key)
        {
            for (int i = 0; i < _entries.Count; i++)
            {
                if (string.Equals(_entries[i].Key, key, StringComparison.Ordinal))
                {
                    return i;
                }
            }

            return -1;
        }

        private static bool TryConvert<T>(object raw, out T value)
        {
            if (raw is T typed)
            {
                value = typed;
                return true;
            }

            value = default;
            if (raw == null)
            {
                // null fits any reference or nullable type; a value type gets its default.
                return true;
            }

            Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            try
            {
                if (target.IsEnum)
                {
                    value = (T)(raw is string text ? Enum.Parse(target, text, true) : Enum.ToObject(target, raw));
                    return true;
                }

                if (raw is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                {
                    value = (T)Convert.ChangeType(raw, target, CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                return false;
            }

            return false;
        }
    }

    public static class INavigationParametersExtensions
    {
        /// <summary>How the page receiving <paramref name="parameters"/> was reached (New when unknown).</summary>
        public static NavigationMode GetNavigationMode(this INavigationParameters parameters)
        {
            // Parameters of any other INavigationParameters implementation give New in this stub.
            // Prism reads the mode from its own internal parameters and throws when no mode was
            // set.
            return parameters is NavigationParameters own ? own.Mode : NavigationMode.New;
        }
    }
}
