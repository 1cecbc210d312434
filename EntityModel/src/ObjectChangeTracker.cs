namespace EntityModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Holds an entity's state and the original values of what changed since it was loaded. A new
    /// tracker is Added with tracking off; the state and the original values change only while
    /// tracking is on.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    public class ObjectChangeTracker
    {
        [DataMemberAttribute()]
        private ObjectState _objectState = ObjectState.Added;
        [DataMemberAttribute()]
        private bool _changeTrackingEnabled;
        [DataMemberAttribute()]
        private Dictionary<string, object> _originalValues;
        [DataMemberAttribute()]
        private Dictionary<string, object> _extendedProperties;

        /// <summary>
        /// Raised before the new state is in place, so the entity can clear its navigation first.
        /// </summary>
        public event EventHandler<ObjectStateChangingEventArgs> ObjectStateChanging;

        public bool ChangeTrackingEnabled
        {
            get { return _changeTrackingEnabled; }
            set { _changeTrackingEnabled = value; }
        }

        public ObjectState State
        {
            get { return _objectState; }
            set
            {
                if (_changeTrackingEnabled)
                {
                    if (ObjectStateChanging != null)
                    {
                        ObjectStateChanging(this, new ObjectStateChangingEventArgs { NewState = value });
                    }
                    _objectState = value;
                }
            }
        }

        public Dictionary<string, object> OriginalValues
        {
            get { return _originalValues ?? (_originalValues = new Dictionary<string, object>()); }
        }

        /// <summary>
        /// The keys of the entity's references as they were loaded, stored by the context.
        /// </summary>
        public Dictionary<string, object> ExtendedProperties
        {
            get { return _extendedProperties ?? (_extendedProperties = new Dictionary<string, object>()); }
        }

        /// <summary>
        /// Keeps the first value a property had while tracked; an Added entity has no originals.
        /// </summary>
        public void RecordOriginalValue(string propertyName, object value)
        {
            if (_changeTrackingEnabled && _objectState != ObjectState.Added && !OriginalValues.ContainsKey(propertyName))
            {
                OriginalValues[propertyName] = value;
            }
        }
    }

    public class ObjectStateChangingEventArgs : EventArgs
    {
        public ObjectState NewState { get; set; }
    }

    public static class ObjectWithChangeTrackerExtensions
    {
        /// <summary>
        /// Turns tracking on and makes the entity Unchanged, dropping any recorded original values.
        /// </summary>
        public static void MarkAsUnchanged(this IObjectWithChangeTracker trackingItem)
        {
            trackingItem.ChangeTracker.ChangeTrackingEnabled = true;
            trackingItem.ChangeTracker.State = ObjectState.Unchanged;
            trackingItem.ChangeTracker.OriginalValues.Clear();
        }

        public static void StartTracking(this IObjectWithChangeTracker trackingItem)
        {
            trackingItem.ChangeTracker.ChangeTrackingEnabled = true;
        }
    }
}
