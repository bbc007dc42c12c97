/*
 * Stand-in for the Sdl host's settings API, which can't be had here: settings groups whose values
 * fall back to their defaults, a bundle of them that the host keeps in a file, and the settings page
 * that the host shows for a plug-in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Sdl.Core.Settings
{
    public class Setting<T>
    {
        private readonly SettingsGroup m_Group;
        private readonly string m_Id;

        internal Setting(SettingsGroup pGroup, string pId)
        {
            m_Group = pGroup;
            m_Id = pId;
        }

        public T Value
        {
            get { return (T)Convert.ChangeType(m_Group.GetValue(m_Id), typeof(T)); }
            set { m_Group.Values[m_Id] = value; }
        }

        public static implicit operator T(Setting<T> setting)
        {
            return setting.Value;
        }
    }

    public class SettingsGroup
    {
        internal Dictionary<string, object> Values = new Dictionary<string, object>();
        private Dictionary<string, object> m_Saved;

        public Setting<T> GetSetting<T>(string settingId)
        {
            return new Setting<T>(this, settingId);
        }

        internal object GetValue(string settingId)
        {
            object value;
            return Values.TryGetValue(settingId, out value) ? value : GetDefaultValue(settingId);
        }

        protected virtual object GetDefaultValue(string settingId)
        {
            return null;
        }

        public void BeginEdit()
        {
            m_Saved = new Dictionary<string, object>(Values);
        }

        public void EndEdit()
        {
            m_Saved = null;
        }

        public void CancelEdit()
        {
            if (m_Saved != null)
            {
                Values = m_Saved;
                m_Saved = null;
            }
        }

        /// <summary>
        /// Drops the stored values: each setting gives its default again
        /// </summary>
        public void Reset()
        {
            Values.Clear();
        }
    }

    public interface ISettingsBundle
    {
        T GetSettingsGroup<T>() where T : SettingsGroup, new();
    }

    /// <summary>
    /// The host's settings, kept in a file of lines "group.setting=value"
    /// </summary>
    public class SettingsBundle : ISettingsBundle
    {
        private readonly Dictionary<string, SettingsGroup> m_Groups = new Dictionary<string, SettingsGroup>();
        private readonly Dictionary<string, string> m_Stored = new Dictionary<string, string>();

        public SettingsBundle(string path = null)
        {
            if (path != null && File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path).Where(l => l.Contains("=")))
                {
                    m_Stored[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
            }
        }

        public T GetSettingsGroup<T>() where T : SettingsGroup, new()
        {
            SettingsGroup group;
            if (!m_Groups.TryGetValue(typeof(T).Name, out group))
            {
                group = new T();
                foreach (KeyValuePair<string, string> pair in m_Stored.Where(p => p.Key.StartsWith(typeof(T).Name + ".")))
                {
                    group.Values[pair.Key.Substring(typeof(T).Name.Length + 1)] = pair.Value;
                }
                m_Groups[typeof(T).Name] = group;
            }
            return (T)group;
        }

        public void Save(string path)
        {
            File.WriteAllLines(path, m_Groups.SelectMany(g => g.Value.Values.Select(v => g.Key + "." + v.Key + "=" + v.Value)));
        }
    }

    /// <summary>
    /// A page of the host's settings dialog; the host sets DataSource to the settings bundle
    /// </summary>
    public abstract class AbstractSettingsPage : IDisposable
    {
        public object DataSource { get; set; }

        public abstract object GetControl();

        public virtual void OnActivate()
        {
        }

        public virtual bool ValidateInput()
        {
            return true;
        }

        public virtual void Save()
        {
        }

        public virtual void AfterSave()
        {
        }

        public virtual void Cancel()
        {
        }

        public virtual void ResetToDefaults()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
