namespace EntityModel
{
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Data.EntityClient;
    using System.Xml.Serialization;
    
    public partial class ShopDbEntities
    {
	    /// <summary>
	    /// Proxy creation is turned off so loaded entities are the plain self-tracking classes
	    /// rather than runtime subclasses.
	    /// </summary>
	    private void Initialize()
	    {
            ContextOptions.ProxyCreationEnabled = false;
            ObjectMaterialized += HandleObjectMaterialized;
	    }
	    
        private void HandleObjectMaterialized(object sender, ObjectMaterializedEventArgs e) 
        {
            var entity = e.Entity as IObjectWithChangeTracker; 
            if (entity != null)
            { 
                // MarkAsUnchanged may change the tracking flag, so the caller's setting is saved
                // and restored even if it throws.
                bool changeTrackingEnabled = entity.ChangeTracker.ChangeTrackingEnabled; 
                try 
                { 
                    entity.MarkAsUnchanged();
                } 
                finally 
                { 
                    entity.ChangeTracker.ChangeTrackingEnabled = changeTrackingEnabled; 
                }
                // Runs only after the state reset, so stored keys match the freshly loaded,
                // unchanged entity.
                this.StoreReferenceKeyValues(entity);
            }
        }

    }
}
