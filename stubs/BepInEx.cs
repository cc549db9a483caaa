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
            GUID = guid;
            Name = name;
            Version = version;
        }

        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        public enum DependencyFlags
        {
            HardDependency = 1,
        }

        public BepInDependency(string dependencyGuid, DependencyFlags flags)
        {
            DependencyGUID = dependencyGuid;
            Flags = flags;
        }

        public string DependencyGUID { get; }
        public DependencyFlags Flags { get; }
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
        public ManualLogSource(string sourceName)
        {
            SourceName = sourceName;
        }

        public string SourceName { get; }

        public void LogError(object data)
        {
            Console.Error.WriteLine("[Error  : " + SourceName + "] " + data);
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
        private T _value;

        internal ConfigEntry(T defaultValue, ConfigDescription description)
        {
            Description = description;
            Value = defaultValue;
        }

        public ConfigDescription Description { get; }

        /// <summary>A value outside the acceptable range is clamped into it.</summary>
        public T Value
        {
            get { return _value; }
            set
            {
                var range = Description.AcceptableValues;
                _value = range == null ? value : (T)range.Clamp(value);
            }
        }
    }

    public class ConfigDescription
    {
        public ConfigDescription(string description, AcceptableValueBase acceptableValues = null, params object[] tags)
        {
            Description = description;
            AcceptableValues = acceptableValues;
            Tags = tags;
        }

        public string Description { get; }
        public AcceptableValueBase AcceptableValues { get; }
        public object[] Tags { get; }
    }

    public abstract class AcceptableValueBase
    {
        public abstract object Clamp(object value);
    }

    public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
    {
        public AcceptableValueRange(T minValue, T maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public T MinValue { get; }
        public T MaxValue { get; }

        public override object Clamp(object value)
        {
            var typed = (T)value;
            if (MinValue.CompareTo(typed) > 0) return MinValue;
            if (MaxValue.CompareTo(typed) < 0) return MaxValue;
            return typed;
        }
    }
}
