/*
 * A collection of member bindings keyed by each binding's name.
 */
using System.Collections.ObjectModel;

sealed class NamedItemCollection : KeyedCollection<string, MemberBinding>
{

	protected override string GetKeyForItem(MemberBinding item)
	{
		return item.GetName();
	}

	/// <summary>
	/// An enabled item never replaces an existing entry with the same name. A disabled item
	/// replaces an enabled entry, and throws if the existing entry is also disabled.
	/// </summary>
	public void AddOrReplace(MemberBinding item)
	{
		if (Contains(item.GetName()))
		{
			if (item.IsEnabled())
			{
				return;
			}
			MemberBinding existing = this[item.GetName()];
			if (!existing.IsEnabled())
			{
				throw new AppException(string.Format("A non-disposable property satchel is already registered with the key '{0}' for caster type '{1}'.", item.GetName(), item.GetMember().DeclaringType));
			}
			Remove(existing);
		}
		Add(item);
	}

}
