/*
 * Article is a serializable, self-tracking entity. Each scalar setter funnels through
 * OnPropertyChanged, which raises PropertyChanged and marks the ObjectChangeTracker Modified. The
 * ArticleType setter runs FixupArticleType, which keeps three things in step: the reference,
 * ArticleTypeId, and the related type's Articles collection. During data contract deserialization
 * a flag suspends that fixup, because related ends may not have arrived yet; once deserialization
 * finishes, change tracking is switched on. When the tracker moves to Deleted, the navigation
 * reference is cleared.
 */
namespace EntityModel
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    #region Entities
    
    /// <summary>
    /// IsReference preserves object identity, so an Article and its ArticleType that point at each
    /// other serialize as shared references rather than nested copies; KnownType lets the
    /// serializer materialize the ArticleType member.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    [KnownType(typeof(EntityModel.ArticleType))]
    public class Article : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    // Id is the key. Once tracking is on, it may only change while the entity is
                    // still Added; otherwise the setter throws before the field is touched.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("属性“Id”是对象键的一部分，不可更改。仅当未跟踪对象或对象处于“已添加”状态时，才能对键属性进行更改。");
                    }
                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        private int _Id;
    
        [DataMemberAttribute()]
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                // Each scalar setter compares with the current value first. Assigning an equal
                // value raises no event and leaves the tracker state alone, and strings and
                // nullable ints compare by value here.
                if (_Title != value)
                {
                    _Title = value;
                    OnPropertyChanged("Title");
                }
            }
        }
        private string _Title;
    
        [DataMemberAttribute()]
        public int ArticleTypeId
        {
            get
            {
                return _ArticleTypeId;
            }
            set
            {
                if (_ArticleTypeId != value)
                {
                    // ArticleTypeId is the only scalar that records its previous value with the
                    // tracker, because it is the foreign key behind the ArticleType relationship.
                    ChangeTracker.RecordOriginalValue("ArticleTypeId", _ArticleTypeId);
                    // Skipped while deserializing, because ArticleType may not be populated yet
                    // and a mismatch then is not meaningful.
                    if (!IsDeserializing)
                    {
                        // If the attached type disagrees with the new key, the reference is
                        // dropped. For example, with ArticleType.Id 3, setting ArticleTypeId to 5
                        // sets ArticleType to null, which removes this article from type 3's
                        // Articles through the fixup; then the field becomes 5.
                        if (this.ArticleType != null && this.ArticleType.Id != value)
                        {
                            this.ArticleType = null;
                        }
                    }
                    _ArticleTypeId = value;
                    OnPropertyChanged("ArticleTypeId");
                }
            }
        }
        private int _ArticleTypeId;
    
        [DataMemberAttribute()]
        public string ImgUrl
        {
            get
            {
                return _ImgUrl;
            }
            set
            {
                if (_ImgUrl != value)
                {
                    _ImgUrl = value;
                    OnPropertyChanged("ImgUrl");
                }
            }
        }
        private string _ImgUrl;
    
        [DataMemberAttribute()]
        public string Contents
        {
            get
            {
                return _Contents;
            }
            set
            {
                if (_Contents != value)
                {
                    _Contents = value;
                    OnPropertyChanged("Contents");
                }
            }
        }
        private string _Contents;
    
        [DataMemberAttribute()]
        public Nullable<int> DisplayOrder
        {
            get
            {
                return _DisplayOrder;
            }
            set
            {
                if (_DisplayOrder != value)
                {
                    _DisplayOrder = value;
                    OnPropertyChanged("DisplayOrder");
                }
            }
        }
        private Nullable<int> _DisplayOrder;
    
        [DataMemberAttribute()]
        public Nullable<int> Status
        {
            get
            {
                return _Status;
            }
            set
            {
                if (_Status != value)
                {
                    _Status = value;
                    OnPropertyChanged("Status");
                }
            }
        }
        private Nullable<int> _Status;
    
        [DataMemberAttribute()]
        public string MetaKeywords
        {
            get
            {
                return _MetaKeywords;
            }
            set
            {
                if (_MetaKeywords != value)
                {
                    _MetaKeywords = value;
                    OnPropertyChanged("MetaKeywords");
                }
            }
        }
        private string _MetaKeywords;
    
        [DataMemberAttribute()]
        public string MetaDescription
        {
            get
            {
                return _MetaDescription;
            }
            set
            {
                if (_MetaDescription != value)
                {
                    _MetaDescription = value;
                    OnPropertyChanged("MetaDescription");
                }
            }
        }
        private string _MetaDescription;
    
        [DataMemberAttribute()]
        public string Tags
        {
            get
            {
                return _Tags;
            }
            set
            {
                if (_Tags != value)
                {
                    _Tags = value;
                    OnPropertyChanged("Tags");
                }
            }
        }
        private string _Tags;
    
        [DataMemberAttribute()]
        public Nullable<int> Clicks
        {
            get
            {
                return _Clicks;
            }
            set
            {
                if (_Clicks != value)
                {
                    _Clicks = value;
                    OnPropertyChanged("Clicks");
                }
            }
        }
        private Nullable<int> _Clicks;
    
        [DataMemberAttribute()]
        public string ShortUrl
        {
            get
            {
                return _ShortUrl;
            }
            set
            {
                if (_ShortUrl != value)
                {
                    _ShortUrl = value;
                    OnPropertyChanged("ShortUrl");
                }
            }
        }
        private string _ShortUrl;
    
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> CreateOn
        {
            get
            {
                return _CreateOn;
            }
            set
            {
                if (_CreateOn != value)
                {
                    _CreateOn = value;
                    OnPropertyChanged("CreateOn");
                }
            }
        }
        private Nullable<global::System.DateTime> _CreateOn;
    
        [DataMemberAttribute()]
        public string FromUrl
        {
            get
            {
                return _FromUrl;
            }
            set
            {
                if (_FromUrl != value)
                {
                    _FromUrl = value;
                    OnPropertyChanged("FromUrl");
                }
            }
        }
        private string _FromUrl;

        #endregion
    
        #region Navigation Properties
    
        [DataMemberAttribute()]
        public ArticleType ArticleType
        {
            get
            {
                return this._ArticleType;
            }
            set
            {
                // Reference equality, so reassigning the same instance does nothing, even when
                // another object would compare equal.
                if (!object.ReferenceEquals(this._ArticleType, value))
                {
                    ArticleType previousValue = this._ArticleType;
                    this._ArticleType = value;
                    // Fixup runs before the notification, so listeners see the collection and
                    // foreign key already consistent with the new reference.
                    FixupArticleType(previousValue);
                    OnNavigationPropertyChanged("ArticleType");
                }
            }
        }
        private ArticleType _ArticleType;

        #endregion

        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept as they are; any other state is set to Modified on every
            // scalar change.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Navigation changes only raise the event. Their tracking is done through original values
        /// recorded in FixupArticleType, not through the Modified state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region INotifyPropertyChanged Members
    
        private event PropertyChangedEventHandler _propertyChanged;
    
        /// <summary>
        /// Implemented explicitly over a private event, so handlers can only be attached through
        /// the INotifyPropertyChanged interface.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }

        #endregion
    
        #region IObjectWithChangeTracker Members
    
        [DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created lazily and subscribed at once, so the getter never returns null and
                // state transitions always reach HandleObjectStateChanging.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unhooks the old tracker before swapping, so a replaced tracker no longer clears
                // this entity's navigation. Assigning null is allowed; the next get creates a
                // fresh tracker.
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private ObjectChangeTracker _changeTracker;
    
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Details about the event.</param>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only the transition to Deleted matters here; clearing the reference also detaches
            // this article from its type's Articles collection.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        #endregion

        bool _isDeserializing = false;
    
        protected bool IsDeserializing 
        {
            get 
            {
                return _isDeserializing;
            }
            private set
            {
                _isDeserializing = value;
            }
        }
    
        /// <summary>
        /// Runs before any member is read, so setters invoked by the serializer see IsDeserializing
        /// and skip relationship fixup.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Clears the flag and turns tracking on, so an entity that has just been deserialized
            // starts recording changes without a separate call.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        #region Association Fixup

        /// <summary>
        /// Virtual so derived entities can clear additional navigation properties when the entity
        /// is deleted.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            this.ArticleType = null;
        }

        private void FixupArticleType(ArticleType previousValue)
        {
            if (IsDeserializing)
            {
                // This fixup method is called when an object is deserialized. We do not want 
                // to do fixup at this point, as it possible the related end has not yet been
                // deserialized. Related ends are deserialized after all scalar and complex type
                // properties are deserialized. 
                // This fixup will be called again when the related end is deserialized and added 
                // into the navigation property's collection is deserialized. At that time, the 
                // full fixup will be performed and the relationships will be corrected.
                return;
            }
    
            // Detaches this article from the previous type's collection so it is not listed under
            // two types.
            if (previousValue != null && previousValue.Articles.Contains(this))
            {
                previousValue.Articles.Remove(this);
            }
    
            if (this.ArticleType != null)
            {
                // The Contains check keeps the collection free of duplicates when fixup is reached
                // again from the collection side.
                if (!this.ArticleType.Articles.Contains(this))
                {
                    this.ArticleType.Articles.Add(this);
                }
    
                    // Copies the key from the new type. Because the ids now match, the
                    // ArticleTypeId setter does not null the reference again.
                    ArticleTypeId = this.ArticleType.Id;
    
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the current reference equals the recorded original, the change has been
                // undone and the record is removed; otherwise the previous reference is recorded.
                // Example: original A, set to B records A; setting back to A finds A equal to the
                // current value and removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("ArticleType")
                    && (ChangeTracker.OriginalValues["ArticleType"] == this.ArticleType))
                {
                    ChangeTracker.OriginalValues.Remove("ArticleType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ArticleType", previousValue);
                }
                // Starts tracking on a newly related type that is not tracked yet, so its own
                // changes are recorded alongside this one.
                if (this.ArticleType != null && !this.ArticleType.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.ArticleType.StartTracking();
                }
            }
        }

        #endregion
    }

    #endregion

}
