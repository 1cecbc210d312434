/*
 * Configures each context and fixes up self-tracking entities as queries load them. Initialize
 * turns off proxies and subscribes HandleObjectMaterialized. That handler marks each loaded entity
 * unchanged, keeps its tracking flag as it was, and then copies its reference keys into the
 * tracker.
 */
namespace EntityModel
{
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Data.Entity.Core.EntityClient;
    using System.Xml.Serialization;
    
    public partial class ShopDbEntities
    {
	    private void Initialize()
	    {
            // With proxy creation off, queries return plain instances of the entity classes.
            ContextOptions.ProxyCreationEnabled = false;
            ObjectMaterialized += HandleObjectMaterialized;
	    }
	    
        private void HandleObjectMaterialized(object sender, ObjectMaterializedEventArgs e) 
        {
            var entity = e.Entity as IObjectWithChangeTracker; 
            if (entity != null)
            { 
                bool changeTrackingEnabled = entity.ChangeTracker.ChangeTrackingEnabled; 
                try 
                { 
                    entity.MarkAsUnchanged();
                } 
                finally 
                { 
                    // The finally block restores the flag read above even if MarkAsUnchanged
                    // throws, so loading leaves tracking as it found it.
                    entity.ChangeTracker.ChangeTrackingEnabled = changeTrackingEnabled; 
                }
                this.StoreReferenceKeyValues(entity);
            }
        }

        /// <summary>
        /// Stores the key of each reference the entity holds, loaded or not, in its tracker.
        /// </summary>
        private void StoreReferenceKeyValues(IObjectWithChangeTracker entity)
        {
            ObjectStateEntry entry;
            // An entity with no state entry has no relationship information, so nothing is stored.
            if (!ObjectStateManager.TryGetObjectStateEntry(entity, out entry))
            {
                return;
            }
            foreach (var relatedEnd in entry.RelationshipManager.GetAllRelatedEnds())
            {
                var reference = relatedEnd as EntityReference;
                // Collection ends are not EntityReference and are skipped. A null key adds
                // nothing, and a role name that repeats overwrites the earlier value.
                if (reference != null && reference.EntityKey != null)
                {
                    entity.ChangeTracker.ExtendedProperties[relatedEnd.TargetRoleName] = reference.EntityKey;
                }
            }
        }

    }
}
