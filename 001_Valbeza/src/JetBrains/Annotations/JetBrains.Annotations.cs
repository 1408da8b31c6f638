using System;
namespace JetBrains.Annotations
{
    /// <summary>
    /// Marker with no members; only its presence on a method or parameter matters to the code
    /// analysis that reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    internal sealed class RazorSectionAttribute : Attribute
    {
        public RazorSectionAttribute()
        {
        }
    }

    /// <summary>
    /// Allowed on constructors, methods and properties only. The access kind is given once at
    /// construction, and the private setter keeps it read-only for code that reads the attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method |
                    AttributeTargets.Property)]
    internal sealed class CollectionAccessAttribute : Attribute
    {
        /// <summary>
        /// Gets a value indicating how the collection or its content is used.
        /// </summary>
        public CollectionAccessType CollectionAccessType { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CollectionAccessAttribute"/> class.
        /// </summary>
        /// <param name="collectionAccessType">
        /// Specifies how method, constructor invocation, or property access 
        /// over collection type affects the contents of the collection.
        /// </param>
        public CollectionAccessAttribute(CollectionAccessType collectionAccessType)
        {
            CollectionAccessType = collectionAccessType;
        }
    }


    /// <summary>
    /// Indicates that marked method unconditionally terminates control flow execution.
    /// For example, it could unconditionally throw exception.
    /// </summary>
    [Obsolete("Use [ContractAnnotation('=> halt')] instead")]
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class TerminatesProgramAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked method is a LINQ tunnel – it provides enumeration downstream.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class LinqTunnelAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked method is an assertion method, i.e. 
    /// it halts the control flow if one of the conditions is satisfied.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class AssertionMethodAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates the condition parameter of the assertion method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class AssertionConditionAttribute : Attribute
    {
        /// <summary>
        /// The condition kind is fixed when the attribute is applied; the private setter stops
        /// readers from changing it.
        /// </summary>
        public AssertionConditionAttribute(AssertionConditionType conditionType)
        {
            ConditionType = conditionType;
        }

        /// <summary>
        /// Gets the condition parameter state.
        /// </summary>
        public AssertionConditionType ConditionType { get; private set; }
    }

    /// <summary>
    /// Indicates that sequence parameter (or enumerable, etc.) should not be enumerated in code.
    /// For example, it should be avoided for such entities as <see cref="System.Linq.IQueryable{T}"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class NoEnumerationAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that method parameter should be regular expression pattern.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class RegexPatternAttribute : Attribute
    {
    }

    /// <summary>
    /// The attributes from here down that take no arguments carry no data. Each one means something
    /// only through its presence, on the targets its AttributeUsage allows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class XamlItemsControlAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class XamlItemBindingOfItemsControlAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    internal sealed class AspDataFieldAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    internal sealed class AspDataFieldsAttribute : Attribute
    {
    }

   

    /// <summary>Indicates property used as AspMvc method name.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class AspMethodPropertyAttribute : Attribute
    {
    }

    /// <summary>Indicates property used as AspMvc type name.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class AspTypePropertyAttribute : Attribute
    {
        /// <summary>
        /// Set only by the constructor, so every use of the attribute has to state this flag
        /// explicitly.
        /// </summary>
        public bool CreateConstructorReferences { get; private set; }

        public AspTypePropertyAttribute(bool createConstructorReferences)
        {
            CreateConstructorReferences = createConstructorReferences;
        }
    }

    /// <summary>Indicates Razor Helper Method</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class RazorHelperCommonAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class RazorLayoutAttribute : Attribute
    {
    }

    /// <summary>Indicates Razor WriteLiteral method</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class RazorWriteLiteralMethodAttribute : Attribute
    {
    }

    /// <summary>Indicates Razor Write method.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class RazorWriteMethodAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class RazorWriteMethodParameterAttribute : Attribute
    {
    }
}
