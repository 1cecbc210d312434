/*
 * Declares one EventHandler event for signalling that a complex property is changing.
 */
using System;

namespace EntityModel
{
    public interface INotifyComplexPropertyChanging
    {
        event EventHandler ComplexPropertyChanging;
    }
}
