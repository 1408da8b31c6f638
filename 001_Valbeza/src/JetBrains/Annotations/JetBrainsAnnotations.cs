/*
 * Flag and plain enums describing assertion conditions, kinds and targets of implicit use, and
 * collection access.
 */
using System;
namespace JetBrains.Annotations
{
	internal enum AssertionConditionType
	{
		IS_TRUE = 0, IS_FALSE, IS_NULL, IS_NOT_NULL
	}

	[Flags]
	public enum ImplicitUseKindFlags
	{
		/// <summary>
		/// Combines the three lower flags, so Default equals 7.
		/// </summary>
		Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
		Access = 1, 
		Assign = 2,
		InstantiatedWithFixedConstructorSignature = 4,
		InstantiatedNoFixedConstructorSignature = 8,
	}

	[Flags]
	public enum ImplicitUseTargetFlags
	{
        Default = Itself,
		Itself = 1,
		Members = 2,
		WithMembers = Itself | Members
	}

	[Flags]
	internal enum CollectionAccessType : int
	{
		None = 0,
		Read = 1,
		ModifyExistingContent = 2,
		/// <summary>
		/// Its value is 6, so it also includes ModifyExistingContent.
		/// </summary>
		UpdatedContent = ModifyExistingContent | 4
	}
}
