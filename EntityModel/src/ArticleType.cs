/*
 * Defines an article category as a serializable entity that tracks its own changes. Each scalar
 * setter compares before assigning and, only on a real change, calls OnPropertyChanged, which
 * moves the shared ObjectChangeTracker to Modified and then raises PropertyChanged. The tracker is
 * created on first use and wired to HandleObjectStateChanging, so marking the category Deleted
 * empties its Articles. IsReference keeps an Article and its ArticleType as single instances when
 * the graph is serialized.
 */
namespace EntityModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// An article category, the other end of Article.ArticleType. Articles is kept in step by
    /// Article's fixup, and by Entity Framework when both ends are loaded.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    [KnownType(typeof(EntityModel.Article))]
    public class ArticleType : IObjectWithChangeTracker, INotifyPropertyChanged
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
                    // The key can change only while tracking is off or the category is still Added.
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
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Assigning the current value never reaches OnPropertyChanged, so an unchanged
                // category keeps its tracked state.
                if (_Name != value)
                {
                    _Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _Name;
    
        [DataMemberAttribute()]
        public Nullable<int> Status
        {
            get
            {
                return _Status;
            }
            set
            {
                // Nullable comparison: null to 1 counts as a change, null to null does not.
                if (_Status != value)
                {
                    _Status = value;
                    OnPropertyChanged("Status");
                }
            }
        }
        private Nullable<int> _Status;
    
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

        #endregion
    
        #region Navigation Properties
    
        [DataMemberAttribute()]
        public ICollection<Article> Articles
        {
            get
            {
                // Created on first read, so callers and HandleObjectStateChanging never get null;
                // the setter stores whatever collection it is given.
                return _articles ?? (_articles = new List<Article>());
            }
            set
            {
                _articles = value;
            }
        }
        private ICollection<Article> _articles;

        #endregion

        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted are kept as they are. Any other state becomes Modified on the
            // first scalar change.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                // Runs before the event is raised, so PropertyChanged handlers already see
                // Modified. Reading ChangeTracker here creates the tracker if none exists yet.
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region INotifyPropertyChanged Members
    
        private event PropertyChangedEventHandler _propertyChanged;
    
        /// <summary>
        /// Implemented explicitly, so subscribers must go through INotifyPropertyChanged; add and
        /// remove only forward to the private event.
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
                // The handler is attached only when the tracker is created, so it is subscribed
                // exactly once, whichever member touches ChangeTracker first.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
        }
        private ObjectChangeTracker _changeTracker;
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // A deleted category lets go of its articles.
            if (e.NewState == ObjectState.Deleted)
            {
                Articles.Clear();
            }
        }

        #endregion
    }
}
