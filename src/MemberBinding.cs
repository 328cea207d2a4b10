/// <summary>
/// Read-only value that pairs a name with a reflected member and three flags, enabled, expanded and
/// optional, all set once by the constructor and only read back through getters; nothing in this
/// struct acts on the flags itself.
/// </summary>
internal struct MemberBinding
{
    private readonly string name;
    private readonly System.Reflection.MemberInfo member;
    private readonly bool enabled;
    private readonly bool expanded;
    private readonly bool optional;

    public MemberBinding(string name, System.Reflection.MemberInfo member, bool enabled, bool expanded, bool optional)
    {
      this.name = name;
      this.member = member;
      this.enabled = enabled;
      this.expanded = expanded;
      this.optional = optional;
    }

    public string GetName()
    {
      return this.name;
    }

    public System.Reflection.MemberInfo GetMember()
    {
      return this.member;
    }

    public bool IsEnabled()
    {
      return this.enabled;
    }

    public bool IsExpanded()
    {
      return this.expanded;
    }

    public bool IsOptional()
    {
      return this.optional;
    }
}
