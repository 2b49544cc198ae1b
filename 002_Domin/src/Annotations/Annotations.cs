using System;

namespace Domin.Annotations
{
    /// <summary>
    /// Specify what is considered to be used implicitly.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// 1 | 2 | 4 = 7. The flag values are powers of two, so they combine without overlap.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>Only entity marked with attribute considered used</summary>
        Access = 1,
        /// <summary>Indicates implicit assignment to a member</summary>
        Assign = 2,
        /// <summary>Indicates implicit instantiation of a type with fixed constructor signature.
        /// That means any unused constructor parameters will not be reported as such.</summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>Indicates implicit instantiation of a type</summary>
        InstantiatedNoFixedConstructorSignature = 8,
    }

    /// <summary>
    /// Specify what is considered to be used implicitly 
    /// for all the members of the marked type.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Equals Itself, value 1.
        /// </summary>
        Default = Itself,
        /// <summary>Members of entity marked with attribute are considered used</summary>
        Itself = 1,
        /// <summary>Entity marked with attribute and all its members considered used</summary>
        Members = 2,
        /// <summary>
        /// 1 | 2 = 3: the marked entity plus all its members.
        /// </summary>
        WithMembers = Itself | Members
    }

    /// <summary>
    /// Specifies the kind of access made to a collection.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>Method does not use or modify content of the collection</summary>
        None = 0,
        /// <summary>Method only reads content of the collection</summary>
        Read = 1,
        /// <summary>Method can change content of the collection but does not add new elements</summary>
        ModifyExistingContent = 2,
        /// <summary>Method can add new elements to the collection</summary>
        UpdatedContent = ModifyExistingContent | 4
    }

    /// <summary>
    /// Specifies assertion type. If the assertion method argument satisifes the condition, then the execution continues.
    /// Otherwise execution is assumed to be halted.
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>Marked parameter should be evaluated to true</summary>
        IS_TRUE = 0,
        /// <summary>Marked parameter should be evaluated to false</summary>
        IS_FALSE = 1,
        /// <summary>Marked parameter should be evaluated to null value</summary>
        IS_NULL = 2,
        /// <summary>Marked parameter should be evaluated to not null value</summary>
        IS_NOT_NULL = 3,
    }
}
