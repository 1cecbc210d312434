/*
 * Lists object tracking states as distinct bit flags that can be combined.
 */
using System;

namespace EntityModel
{
    [Flags]
    public enum ObjectState
    {
        /// <summary>
        /// Unchanged is 1, not 0, so a default zero value matches no named state.
        /// </summary>
        Unchanged = 0x00000001,
        Added = 0x00000002,
        Modified = 0x00000004,
        Deleted = 0x00000008
    }
}
