// Stand-in for the BepInEx mod loader, not the loader itself: the plug-in attributes, the base
// class with its Logger and Config, and settings kept in memory rather than in a .cfg file.
using System;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version)
        {
            Name = name;
        }

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        public enum DependencyFlags
        {
            HardDependency = 1,
        }

        /// <summary>The loader would refuse to start the plug-in without the dependency; nothing is checked here.</summary>
        public BepInDependency(string dependencyGuid, DependencyFlags flags)
        {
        }
    }

    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            var info = (BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin));
            Logger = new Logging.ManualLogSource(info.Name);
            Config = new Configuration.ConfigFile();
        }

        public Logging.ManualLogSource Logger { get; }
        public Configuration.ConfigFile Config { get; }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string _sourceName;

        public ManualLogSource(string sourceName)
        {
            _sourceName = sourceName;
        }

        public void LogError(object data)
        {
            Console.Error.WriteLine("[Error  : " + _sourceName + "] " + data);
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            return Bind(section, key, defaultValue, new ConfigDescription(description));
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription)
        {
            return new ConfigEntry<T>(defaultValue, configDescription);
        }
    }

    public class ConfigEntry<T>
    {
        private readonly AcceptableValueBase _range;
        private T _value;

        internal ConfigEntry(T defaultValue, ConfigDescription description)
        {
            _range = description.AcceptableValues;
            Value = defaultValue;
        }

        /// <summary>A value outside the acceptable range is clamped into it.</summary>
        public T Value
        {
            get { return _value; }
            set
            {
                _value = _range == null ? value : (T)_range.Clamp(value);
            }
        }
    }

    /// <summary>The description and tags are for the configuration manager's window; only the range is kept.</summary>
    public class ConfigDescription
    {
        public ConfigDescription(string description, AcceptableValueBase acceptableValues = null, params object[] tags)
        {
            AcceptableValues = acceptableValues;
        }

        public AcceptableValueBase AcceptableValues { get; }
    }

    public abstract class AcceptableValueBase
    {
        public abstract object Clamp(object value);
    }

    public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
    {
        private readonly T _minValue;
        private readonly T _maxValue;

        public AcceptableValueRange(T minValue, T maxValue)
        {
            _minValue = minValue;
            _maxValue = maxValue;
        }

        public override object Clamp(object value)
        {
            var typed = (T)value;
            if (_minValue.CompareTo(typed) > 0) return _minValue;
            if (_maxValue.CompareTo(typed) < 0) return _maxValue;
            return typed;
        }
    }
}
