/*
 * Marks objects that expose an ObjectChangeTracker through a read-only property.
 */
namespace EntityModel
{
    public interface IObjectWithChangeTracker
    {
        ObjectChangeTracker ChangeTracker { get; }
    }
}
