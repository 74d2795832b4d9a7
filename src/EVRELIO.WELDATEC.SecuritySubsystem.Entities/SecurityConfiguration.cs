/*
 * Keeps string-keyed group and user dictionaries, raising PropertyChanged through a shared Set
 * helper whenever either dictionary reference is replaced, and builds deep copies by cloning every
 * entry.
 */
using EVRELIO.WELDATEC.Common;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.SecuritySubsystem.Entities
{
    [Serializable]
    public class SecurityConfiguration : INotifyPropertyChanged, ICloneable
    {
        private SerializableDictionary<string, Group> _Groups;
        private SerializableDictionary<string, User> _Users;

        [XmlElement("Groups")]
        public SerializableDictionary<string, Group> Groups { get => _Groups; set => Set(ref _Groups, value); }

        [XmlElement("Users")]
        public SerializableDictionary<string, User> Users { get => _Users; set => Set(ref _Users, value); }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Compares with object.Equals, so assigning the same dictionary instance raises nothing,
        /// and edits inside a dictionary never notify; CallerMemberName fills prop with "Groups" or
        /// "Users".
        /// </summary>
        private void Set<T>(ref T field, T value, [CallerMemberName] string prop = null)
        {
            if (!Equals(field, value))
            {
                field = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        /// <summary>
        /// Each entry's Clone must return a Group or User, otherwise "as" stores null under that
        /// key; a null Groups or Users makes the foreach throw.
        /// </summary>
        public object Clone()
        {
            SecurityConfiguration config = new SecurityConfiguration();
            // Filling fresh dictionaries on the copy raises PropertyChanged there, though nothing
            // has subscribed yet.
            config.Users = new SerializableDictionary<string, User>();
            config.Groups = new SerializableDictionary<string, Group>();
            foreach (var item in Groups)
            {
                config.Groups.Add(item.Key, item.Value.Clone() as Group);
            }
            foreach (var item in Users)
            {
                config.Users.Add(item.Key, item.Value.Clone() as User);
            }
            return config;
        }
    }
}
