using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Collections;

/// <summary>
/// A static (shared) style helper class for reflections, dynamic instancing, etc.
/// Contains functions for;
///		- extension methods by instance types
///		- collections
/// </summary>
internal static class TypeHelpers
{
	/// <summary>
	/// Returns the type of the instance.
	/// </summary>
	public static Type GetTypeOrNull(object instance)
	{
		// A null instance returns null instead of throwing, so callers can pass optional values
		// straight in.
		if (instance == null) return null;
		return instance.GetType();
	}

	/// <summary>
	/// Determines whether the specified Type can be activated.
	/// </summary>
	/// <param name="type">The type</param>
	/// <returns>True if type can be activated.</returns>
	public static bool IsInstantiable(Type type)
	{
		Guard.ThrowIfNull(type, StringLookup.GetString(-1911966604));
		
		// Abstract types, interfaces, arrays, open generic definitions and void can never be
		// created through a parameterless constructor, so they are rejected before the constructor
		// lookup.
		if (type.IsAbstract || type.IsInterface || type.IsArray || type.IsGenericTypeDefinition || type == typeof(void)) return false;
		if(! HasDefaultConstructor(type)) return false;

		return true;
	}

	/// <summary>
	/// Returns true if given type has a default constructor.
	/// </summary>
	/// <param name="type">Type</param>
	/// <returns>True if type has a default constructor.</returns>
	public static bool HasDefaultConstructor(Type type)
	{
		Guard.ThrowIfNull(type, StringLookup.GetString(-1911966604));
		
		// Value types always have an implicit parameterless constructor that reflection does not
		// list, so they count as having one.
		if (type.IsValueType) return true;
		// Only a public instance constructor with zero parameters counts; a private or protected
		// one gives false.
		return (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public, null, new Type[0], null) != null);
	}

	/// <summary>
	/// Returns true if given type is compatible with "null" constant.
	/// This is true if type is a reference type or "Nullable".
	/// </summary>
	/// <param name="type">Type</param>
	/// <returns>True, if type is compatible with "null" constant.</returns>
	public static bool AcceptsNull(Type type)
	{
		Guard.ThrowIfNull(type, StringLookup.GetString(-1911966604));
		// Example: string and int? accept null, while int and DateTime do not.
		return !type.IsValueType || IsNullableType(type);
	}

	/// <summary>
	/// Returns true if given type is of type "Nullable".
	/// </summary>
	/// <param name="type">Type</param>
	public static bool IsNullableType(Type type)
	{
		Guard.ThrowIfNull(type, StringLookup.GetString(-1911966604));
		return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Nullable<>);
	}

	/// <summary>
	/// Returns true if the instance is null or equals the default value of its type.
	/// </summary>
	/// <param name="instance">Instance.</param>
	/// <returns>
	/// True, if the instance holds the default value of its type.
	/// </returns>
	public static bool IsDefaultValue(object instance)
	{
		if (instance == null) return true;
		// For a value type this is a new boxed zero value, so Equals compares by value, e.g. a
		// boxed 0 equals the default of int. For a reference type it is null, so any non-null
		// instance gives false.
		object defaultValue = CreateDefaultValue(instance.GetType());
		return instance.Equals(defaultValue);
	}

	/// <summary>
	/// Returns default value of a type. If it's a reference type, returns default(T) (which is null for all reference types).
	/// If it's value type T, returns new T() (or equivalent).
	/// </summary>
	/// <param name="type">Type.</param>
	/// <returns></returns>
	public static object CreateDefaultValue(Type type)
	{
		Guard.ThrowIfNull(type, StringLookup.GetString(-1911978246));
		// An open generic definition such as List<> has no default value of its own.
		if (type.IsGenericTypeDefinition)
			throw new ArgumentException(string.Format(StringLookup.GetString(-1911982315), type), StringLookup.GetString(-1911982883));
		// Classes, interfaces and void all default to null.
		if (type.IsClass || type.IsInterface || type == typeof(void)) return null;
		if (type.IsValueType) return Activator.CreateInstance(type);
		throw new ArgumentException(string.Format(StringLookup.GetString(-1911982904), type), StringLookup.GetString(-1911982957));
	}

	/// <summary>
	/// Returns true if given property has index parameters
	/// </summary>
	/// <param name="property">Property</param>
	/// <returns></returns>
	public static bool HasIndexParameters(PropertyInfo property)
	{
		Guard.ThrowIfNull(property, StringLookup.GetString(-1911982946));
		return !CollectionHelpers.IsNullOrEmpty<ParameterInfo>(property.GetIndexParameters());
	}

	/// <summary>
	/// Checks if a type is assignable from another type
	/// </summary>
	/// <param name="target">Target type in code</param>
	/// <param name="other">Other type (checks if "other" type is compatible with "target" type in code</param>
	/// <returns>True, if "other" is assignable or compatible with "target" type</returns>
	public static bool TryFindGenericBase(Type target, Type other)
	{
		Type dummy;
		return TryFindGenericBase(target, other, out dummy);
	}

	/// <summary>
	/// Checks if a type is assignable from another type
	/// </summary>
	/// <param name="target">Target type in code</param>
	/// <param name="other">Other type (checks if "other" type is compatible with "target" type in code</param>
	/// <param name="overridedType">Overrided type. 
	///		Ex: Assume that target type is "List{int}", other is "List{T}". 
	///			Then, returns true, and matchedType will be "List{int}"</param>
	/// <returns>True, if "other" is assignable or compatible with "target" type</returns>
	public static bool TryFindGenericBase(Type target, Type other, out Type overridedType)
	{
		Guard.ThrowIfNull(target, StringLookup.GetString(-1911978246));
		Guard.ThrowIfNull(other, StringLookup.GetString(-1911982967));
		// The search starts at the target itself and walks its interfaces, generic definitions and
		// base types.
		if (IsCompatibleRecursively(target, target, other, out overridedType))
			return true;
		else
			return false;
	}

	/// <summary>
	/// Recursive walk for TryFindGenericBase: target is where the search began and type is the type
	/// being inspected. On success overridedType is the closed type that matched. Example: target
	/// List&lt;int&gt; and other IList&lt;&gt; reach IList&lt;int&gt; among the interfaces. Its
	/// definition equals IList&lt;&gt;, so IList&lt;int&gt; is reported.
	/// </summary>
	private static bool IsCompatibleRecursively(Type target, Type type, Type other, out Type overridedType)
	{
		if (type == other)
		{
			overridedType = type;
			return true;
		}
		else if (other.IsInterface && (target.IsInterface || type == target))
		{
			foreach (Type itype in type.GetInterfaces())
			{
				if (IsCompatibleRecursively(target, itype, other, out overridedType))
				{
					// When the interface itself equals other, the implementing type is reported
					// instead of the bare interface.
					if (other == overridedType)
						overridedType = type;

					return true;
				}
			}
		}

		// A closed generic type is compared through its definition, so an open definition passed
		// as other matches it, and the closed type is reported.
		if (type.IsGenericType && !type.IsGenericTypeDefinition)
		{
			if (IsCompatibleRecursively(target, type.GetGenericTypeDefinition(), other, out overridedType))
			{
				overridedType = type;
				return true;
			}
		}

		// Interfaces and object have no base type, which ends the walk without a match.
		if (type.BaseType == null)
		{
			overridedType = null;
			return false;
		}

		return IsCompatibleRecursively(target, type.BaseType, other, out overridedType);
	}

	/// <summary>
	/// Gets the type of list based on its member.
	/// For example, an int[] returns int as a type.
	/// IList{string} returns string
	/// string[] returns string
	/// </summary>
	/// <param name="list">List</param>
	/// <returns></returns>
	public static Type GetListElementType(Type list)
	{
		Guard.ThrowIfNull(list, StringLookup.GetString(-1911978246));
		// Arrays take the direct route; multi-dimensional arrays do not implement IList<T> and
		// would otherwise fail.
		if (list.IsArray)
			return list.GetElementType();

		Type overridedType;
		if (TryFindGenericBase(list, typeof(IList<>), out overridedType))
		{
			// The match can stay an open definition, e.g. when list is typeof(List<>) itself, and
			// then there is no element type.
			if (overridedType.IsGenericTypeDefinition)
				throw new Exception(string.Format(StringLookup.GetString(-1911982987), list));
			// Example: a match of IList<string> gives string.
			return overridedType.GetGenericArguments()[0];
		}
		else if (typeof(IList).IsAssignableFrom(list))
		{
			// do not return "object" for non-generic versions, since we don't know if IList is "IList{object}" or "IList{string}", etc
			return null;
		}

		throw new Exception(string.Format(StringLookup.GetString(-1911982987), list));
	}

	/// <summary>
	/// Gets the type of dictionary based on its member.
	/// For example, IDictionary{int,string} returns string as a type.
	/// </summary>
	/// <param name="dictionary">Dictionary</param>
	/// <returns></returns>
	public static Type GetDictionaryValueType(Type dictionary)
	{
		Guard.ThrowIfNull(dictionary, StringLookup.GetString(-1911978246));

		Type overridedType;
		
		if (TryFindGenericBase(dictionary, typeof(IDictionary<,>), out overridedType))
		{
			if (overridedType.IsGenericTypeDefinition)
				throw new Exception(string.Format(StringLookup.GetString(-1911983017), dictionary));
			// Index 1 is the value argument: IDictionary<int,string> gives string.
			return overridedType.GetGenericArguments()[1];
		}
		else if (typeof(IDictionary).IsAssignableFrom(dictionary))
		{
			// A non-generic dictionary gives null, for the same reason as non-generic lists.
			return null;
		}

		throw new Exception(string.Format(StringLookup.GetString(-1911983017), dictionary));
	}

	/// <summary>
	/// Gets whether given list has all items defaulted
	/// </summary>
	/// <param name="list">List</param>
	/// <returns></returns>
	public static bool AllElementsDefault<T>(IList<T> list)
	{
		Guard.ThrowIfNull(list, StringLookup.GetString(-1911985841));

		// The element type comes from the runtime type of the list, not from T.
		Type elementType = GetListElementType(list.GetType());

		// Value elements are compared with Equals against a boxed default; for reference elements
		// only null counts. An empty list gives true.
		if (elementType.IsValueType)
		{
			object defaultValue = CreateDefaultValue(elementType);
			for (int i = 0; i < list.Count; ++i)
			{
				if (!list[i].Equals(defaultValue))
					return false;
			}
		}
		else if (elementType.IsClass)
		{
			for (int i = 0; i < list.Count; ++i)
			{
				if (list[i] != null)
					return false;
			}
		}
		else
			throw new Exception(string.Format(StringLookup.GetString(-1911983045), elementType));
		return true;
	}

	/// <summary>
	/// Gets the type of a member info, which can be either a field type 
	/// or property type. This is similar to return type of a method.
	/// </summary>
	/// <param name="member">Member.</param>
	/// <returns>Type of the member</returns>
	public static Type GetMemberValueType(MemberInfo member)
	{
		Guard.ThrowIfNull(member, StringLookup.GetString(-1911983095));
		switch (member.MemberType)
		{
			case MemberTypes.Field:
				return ((FieldInfo)member).FieldType;
			case MemberTypes.Property:
				return ((PropertyInfo)member).PropertyType;
			case MemberTypes.Event:
				return ((EventInfo)member).EventHandlerType;
			default:
				// Methods, constructors and nested types have no value type.
				throw new ArgumentException(StringLookup.GetString(-1911982598), StringLookup.GetString(-1911982660));
		}
	}

	/// <summary>
	/// Returns whether the member info is an indexable one. For example, a property which requires index parameters is
	/// an indexable member. Or, any field is not.
	/// </summary>
	/// <param name="member">Member</param>
	/// <returns></returns>
	public static bool IsIndexer(MemberInfo member)
	{
		Guard.ThrowIfNull(member, StringLookup.GetString(-1911983095));
		
		PropertyInfo property = member as PropertyInfo;
		// Only a property can be an indexer; fields, methods and events give false.
		return (property != null && IsIndexer(property));
	}

	/// <summary>
	/// Returns whether the property is indexable. For example, a property which requires index parameters is
	/// an indexable member.
	/// </summary>
	/// <param name="property">Property</param>
	/// <returns></returns>
	public static bool IsIndexer(PropertyInfo property)
	{
		Guard.ThrowIfNull(property, StringLookup.GetString(-1911982946));

		return property.GetIndexParameters().Length > 0;
	}

	/// <summary>
	/// Gets the member "memberName" of the type "target"
	/// </summary>
	/// <param name="target">Type container</param>
	/// <param name="memberName">Member name</param>
	/// <param name="memberType">Member type</param>
	/// <returns></returns>
	public static MemberInfo FindMember(Type target, string memberName, MemberTypes memberType)
	{ return FindMember(target, memberName, memberType, BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance); }

	/// <summary>
	/// Gets tne member "memberName" of the type "target"
	/// </summary>
	/// <param name="target">Type container</param>
	/// <param name="memberName">Member name</param>
	/// <param name="memberType">Member type</param>
	/// <param name="bindingFlags">Binding flags</param>
	/// <returns></returns>
	public static MemberInfo FindMember(Type target, string memberName, MemberTypes memberType, BindingFlags bindingFlags)
	{
		Guard.ThrowIfNull(target, StringLookup.GetString(-1911978246));
		Guard.ThrowIfNull(memberName, StringLookup.GetString(-1911960980));
		// GetMember returns every member with that name and kind, so overloads can produce several
		// entries.
		return CollectionHelpers.GetSingle<MemberInfo>(target.GetMember(memberName, memberType, bindingFlags));
	}

	/// <summary>
	/// Gets the value of a Member object on an instance
	/// </summary>
	/// <param name="member">Member object</param>
	/// <param name="instance">Instance object</param>
	/// <returns></returns>
	public static object GetMemberValue(MemberInfo member, object instance)
	{
		Guard.ThrowIfNull(member, StringLookup.GetString(-1911983095));
		Guard.ThrowIfNull(instance, StringLookup.GetString(-1911982677));
		object result;
		
		switch(member.MemberType)
		{
			case MemberTypes.Field:
				result = ((FieldInfo)member).GetValue(instance);
				break;
			case MemberTypes.Property:
				// An indexed property cannot be read without index arguments. The reflection error
				// is rethrown as ArgumentException, with the original kept as the inner exception.
				try
				{
					result = ((PropertyInfo)member).GetValue(instance,null);
				}
				catch(TargetParameterCountException ex)
				{
					throw new ArgumentException(string.Format(StringLookup.GetString(-1911982700),member.Name),StringLookup.GetString(-1911982752),ex);
				}
				break;
			default:
				throw new ArgumentException(string.Format(StringLookup.GetString(-1911982737),member.Name),StringLookup.GetString(-1911982801));
		}

		return result;
	}
	
	/// <summary>
	/// Sets the value of a Member object on an instance
	/// </summary>
	/// <param name="member">Member object</param>
	/// <param name="instance">Instance object</param>
	/// <param name="value">Value of the member</param>
	/// <returns></returns>
	public static void SetMemberValue(MemberInfo member, object instance, object value)
	{
		Guard.ThrowIfNull(member, StringLookup.GetString(-1911983095));
		Guard.ThrowIfNull(instance, StringLookup.GetString(-1911982677));
		switch (member.MemberType)
		{
			case MemberTypes.Field:
				((FieldInfo)member).SetValue(instance, value);
				break;
			case MemberTypes.Property:
				((PropertyInfo)member).SetValue(instance, value, null);
				break;
			default:
				throw new ArgumentException(string.Format(StringLookup.GetString(-1911982822),member.Name),StringLookup.GetString(-1911983397));
		}
	}

	/// <summary>
	/// Returns if the value can be retrieved for a member
	/// </summary>
	/// <param name="member">Member object</param>
	/// <returns>True, if the value can be retrieved</returns>
	public static bool IsReadable(MemberInfo member)
	{
		// member is dereferenced without a null check. Only fields and properties can be readable;
		// every other member kind gives false.
		switch (member.MemberType)
		{
			case MemberTypes.Field:
				return true;
			case MemberTypes.Property:
				return ((PropertyInfo)member).CanRead;
		}
		return false;
	}

	/// <summary>
	/// Returns if the value can be set for a member
	/// </summary>
	/// <param name="member">Member object</param>
	/// <returns>True, if the value can be set</returns>
	public static bool IsWritable(MemberInfo member)
	{
		// Every field counts as writable; a property counts only when it has a setter.
		switch (member.MemberType)
		{
			case MemberTypes.Field:
				return true;
			case MemberTypes.Property:
				return ((PropertyInfo)member).CanWrite;
		}
		return false;
	}

	/// <summary>
	/// Returns the field and property members of a type
	/// </summary>
	/// <typeparam name="T">Type container</typeparam>
	/// <param name="bindingFlags">Binding flags</param>
	/// <returns></returns>
	public static List<MemberInfo> GetFieldsAndProperties<T>(BindingFlags bindingFlags)
	{ return GetFieldsAndProperties(typeof(T), bindingFlags); }

	/// <summary>
	/// Returns the field and property members of a type
	/// </summary>
	/// <param name="type">Type container</param>
	/// <param name="binding">Binding flags</param>
	/// <returns></returns>
	public static List<MemberInfo> GetFieldsAndProperties(Type type, BindingFlags binding)
	{
		List<MemberInfo> members = new List<MemberInfo>();
		// Fields come first in the list, followed by properties.
		members.AddRange(type.GetFields(binding));
		members.AddRange(type.GetProperties(binding));
		return members;
	}

	/// <summary>
	/// Returns the single custom attribute of type T of an item.
	/// </summary>
	/// <typeparam name="T">Attribute type</typeparam>
	/// <param name="type">Type to be checked</param>
	/// <returns>Attribute of type T.</returns>
	public static T GetCustomAttribute<T>(ICustomAttributeProvider type) where T : Attribute
	{
		return GetCustomAttribute<T>(type, true);
	}

	/// <summary>
	/// Returns the single custom attribute of type T of an item.
	/// </summary>
	/// <typeparam name="T">Attribute type</typeparam>
	/// <param name="type">Type to be checked</param>
	/// <param name="inherit">Checks if inherited</param>
	/// <returns>Attribute of type T.</returns>
	public static T GetCustomAttribute<T>(ICustomAttributeProvider type, bool inherit) where T : Attribute
	{
		return CollectionHelpers.GetSingle<T>(GetCustomAttributes<T>(type, inherit), true);
	}

	/// <summary>
	/// Returns custom attributes of type T of an item.
	/// </summary>
	/// <typeparam name="T">Attribute type</typeparam>
	/// <param name="type">Type to be checked</param>
	/// <param name="inherit">Checks if inherited</param>
	public static T[] GetCustomAttributes<T>(ICustomAttributeProvider type, bool inherit) where T : Attribute
	{
		Guard.ThrowIfNull(type, StringLookup.GetString(-1911983418));
		return (T[])type.GetCustomAttributes(typeof(T), inherit);
	}

	/// <summary>
	/// Returns fully qualified name of a type (with assembly)
	/// </summary>
	public static string GetQualifiedTypeName(Type type)
	{
		Guard.ThrowIfNull(type, StringLookup.GetString(-1911966604));
		// Only the simple assembly name is appended, without version, culture or public key.
		return type.FullName + StringLookup.GetString(-1911948500) + type.Assembly.GetName().Name;
	}

	/// <summary>
	/// Returns the members of a Type.
	/// </summary>
	/// <param name="type">Type of the item</param>
	/// <param name="memberTypes">Member types</param>
	/// <param name="bindingAttr">Binding attributes</param>
	/// <param name="filter">Member filter handler</param>
	/// <param name="filterCriteria">Filter criteria</param>
	/// <returns></returns>
	public static List<MemberInfo> FindAllMembers(Type type, MemberTypes memberTypes,
		BindingFlags bindingAttr, MemberFilter filter, object filterCriteria)
	{
		Guard.ThrowIfNull(type, StringLookup.GetString(-1911983426));

		// FindMembers on a type does not return the private fields declared by its base classes,
		// so they are gathered below by walking up the hierarchy.
		List<MemberInfo> members = new List<MemberInfo>(type.FindMembers(memberTypes, bindingAttr, filter, filterCriteria));

		// Add private fields, too
		if ((memberTypes & MemberTypes.Field) != 0 && (bindingAttr & BindingFlags.NonPublic) != 0)
		{
			BindingFlags flags = bindingAttr & ~BindingFlags.Public;
			// The parameter itself is reused as the cursor, up to and including object.
			while ((type = type.BaseType) != null)
			{
				members.AddRange(type.FindMembers(MemberTypes.Field, flags, filter, filterCriteria));
			}
		}
		return members;
	}

	public static Type MakeGenericType(Type genericType, params Type[] memberTypes)
	{
		Guard.ThrowIfNull(genericType, StringLookup.GetString(-1911983441));
		Guard.ThrowIfEmpty<Type>(memberTypes, StringLookup.GetString(-1911983477));
		// Only an open definition can be closed. The count of member types must match its generic
		// parameters, or MakeGenericType throws.
		Guard.ThrowIfFalse(genericType.IsGenericTypeDefinition, StringLookup.GetString(-1911983441), string.Format(StringLookup.GetString(-1911983496), genericType));
		return genericType.MakeGenericType(memberTypes);
	}

	public static object CreateGenericInstance(Type genericType, Type memberType, object[] parameters)
	{
		return CreateGenericInstance(genericType, new Type[] { memberType }, parameters);
	}

	public static object CreateGenericInstance(Type genericType, IList<Type> memberTypes, object[] parameters)
	{
		Guard.ThrowIfNull(genericType, StringLookup.GetString(-1911983441));
		Guard.ThrowIfEmpty<Type>(memberTypes, StringLookup.GetString(-1911983477));
		// parameters select the constructor: CreateGenericInstance(typeof(List<>), typeof(int),
		// null) creates an empty List<int>.
		return Activator.CreateInstance(MakeGenericType(genericType, CollectionHelpers.ToArray2<Type>(memberTypes)), parameters);
	}
}
