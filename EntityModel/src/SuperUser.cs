/*
 * Holds a user record (id, name, password, status flag and role) as a data-contract entity that
 * marks itself modified when a scalar value changes. Each setter ignores an equal value, then
 * calls OnPropertyChanged, which moves the change tracker to Modified and raises PropertyChanged.
 * The tracker is created on first read, and its ObjectStateChanging event is wired to a handler
 * that clears navigation properties when the object becomes Deleted. Deserialization callbacks set
 * and clear the IsDeserializing flag, then turn change tracking on once the object is rebuilt.
 */
namespace EntityModel {
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Threading;
    
    
    [DataContractAttribute(IsReference=true)]
    public class SuperUser : IObjectWithChangeTracker, INotifyPropertyChanged {
        private int _Id;

        private string _UserName;
        
        private string _Pwd;
        
        private System.Nullable<bool> _Status;
        
        private System.Nullable<int> _Role;

        private PropertyChangedEventHandler _propertyChanged;

        [DataMemberAttribute()]
        public int Id {
            get {
                return this._Id;
            }
            set {
                if ((this._Id != value)) {
                    // Key guard: a changed Id is refused only while tracking is on and the state
                    // is not Added, so an untracked object or one in Added state can take any Id.
                    // Reading ChangeTracker here creates a tracker if none exists yet.
                    if ((this.ChangeTracker.ChangeTrackingEnabled && (this.ChangeTracker.State != ObjectState.Added))) {
                        throw new InvalidOperationException("属性“Id”是对象键的一部分，不可更改。仅当未跟踪对象或对象处于“已添加”状态时，才能对键属性进行更改。");
                    }
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string UserName {
            get {
                return this._UserName;
            }
            set {
                if ((this._UserName != value)) {
                    this._UserName = value;
                    this.OnPropertyChanged("UserName");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Pwd {
            get {
                return this._Pwd;
            }
            set {
                if ((this._Pwd != value)) {
                    this._Pwd = value;
                    this.OnPropertyChanged("Pwd");
                }
            }
        }
        
        [DataMemberAttribute()]
        public System.Nullable<bool> Status {
            get {
                return this._Status;
            }
            set {
                // Nullable values are compared with the lifted != operator, so null to false
                // counts as a change, while null to null does not.
                if ((this._Status != value)) {
                    this._Status = value;
                    this.OnPropertyChanged("Status");
                }
            }
        }
        
        [DataMemberAttribute()]
        public System.Nullable<int> Role {
            get {
                return this._Role;
            }
            set {
                if ((this._Role != value)) {
                    this._Role = value;
                    this.OnPropertyChanged("Role");
                }
            }
        }
        
        protected virtual void OnPropertyChanged(string propertyName) {
            // Added and Deleted states are kept, so a new or removed object is not turned into an
            // update. The state changes even when no listener is attached.
            if ((this.ChangeTracker.State != ObjectState.Added && this.ChangeTracker.State != ObjectState.Deleted)) {
                this.ChangeTracker.State = ObjectState.Modified;
            }
            if ((this._propertyChanged != null)) {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Raises only the notification and leaves the tracker state as it is.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName) {
            if ((this._propertyChanged != null)) {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged {
            // Lock-free subscribe: combines the handler onto a snapshot and publishes it with
            // CompareExchange. If another thread swapped the delegate in the meantime, the
            // returned value differs from the snapshot and the loop retries with it, so a
            // concurrent subscription is not lost.
            add {
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler check;
                do {
                    check = handler;
                    PropertyChangedEventHandler combined = ((PropertyChangedEventHandler)(System.Delegate.Combine(check, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this._propertyChanged, combined, check);
                }
                    while ((handler != check));
            }
            // Uses the same retry loop as add, with Delegate.Remove. Removing a handler that is
            // not attached leaves the list unchanged.
            remove {
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler check;
                do {
                    check = handler;
                    PropertyChangedEventHandler remaining = ((PropertyChangedEventHandler)(System.Delegate.Remove(check, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this._propertyChanged, remaining, check);
                }
                    while ((handler != check));
            }
        }
        
        private ObjectChangeTracker _changeTracker;
        
        [DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker {
            get {
                // The tracker is created and subscribed on first read, so callers of the getter
                // never receive null.
                if ((this._changeTracker == null)) {
                    this._changeTracker = new ObjectChangeTracker();
                    this._changeTracker.ObjectStateChanging += new System.EventHandler<ObjectStateChangingEventArgs>(this.HandleObjectStateChanging);
                }
                return this._changeTracker;
            }
            set {
                // Unsubscribes from the old tracker before the swap, so a replaced tracker no
                // longer calls this object's handler. Assigning null is accepted, and the next get
                // creates a fresh tracker.
                if ((this._changeTracker != null)) {
                    this._changeTracker.ObjectStateChanging -= new System.EventHandler<ObjectStateChangingEventArgs>(this.HandleObjectStateChanging);
                }
                this._changeTracker = value;
                if ((this._changeTracker != null)) {
                    this._changeTracker.ObjectStateChanging += new System.EventHandler<ObjectStateChangingEventArgs>(this.HandleObjectStateChanging);
                }
            }
        }

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e) {
            // Only a transition into Deleted triggers the cleanup; other state changes are
            // ignored.
            if ((e.NewState == ObjectState.Deleted)) {
                this.ClearNavigationProperties();
            }
        }
        
        private bool _IsDeserializing;
        
        protected bool IsDeserializing {
            get { return this._IsDeserializing; }
            private set { this._IsDeserializing = value; }
        }
        
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context) {
            this.IsDeserializing = true;
        }
        
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context) {
            this.IsDeserializing = false;
            // Tracking is switched on only after the object has been fully restored, so the Id key
            // guard applies from that point on.
            this.ChangeTracker.ChangeTrackingEnabled = true;
        }
        
        /// <summary>
        /// Empty overridable hook: this class declares no navigation properties, so nothing is
        /// cleared on delete unless a derived type overrides it.
        /// </summary>
        protected virtual void ClearNavigationProperties() {
        }
    }
}
