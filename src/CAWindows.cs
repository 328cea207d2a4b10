/*
 * Holds WinForms and reflection helpers. GradientPanel paints its background as a two-colour
 * linear gradient. CollectionHelpers works on plain lists: slicing, grouping, set-like filters and
 * single-item checks. It can also build a list of a requested runtime type, filling it through a
 * callback before turning it into an array or read-only collection. TypeLicense2 is a License
 * keyed by a type's GUID. AssemblyTokenReader cuts a fixed-length piece out of an assembly's full
 * name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;

internal sealed class GradientPanel : Panel
{
    private Color m_StartColor = Color.FromArgb(0x47, 0x6d, 0x9a);

    private Color m_EndColor = Color.FromArgb(0x6b, 0xb7, 0x6d);

    private LinearGradientMode m_GradientMode = LinearGradientMode.Vertical;

    /// <summary>
    /// ResizeRedraw makes a resize repaint the whole gradient instead of only the newly exposed
    /// strip, and double buffering with all painting in WM_PAINT avoids flicker.
    /// </summary>
    public GradientPanel() {
        base.SetStyle(ControlStyles.ResizeRedraw, true);
        base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
    }

    public Color GetStartColor() {
        return this.m_StartColor;
    }

    /// <summary>
    /// Refresh repaints at once so the new colour shows without waiting for another invalidation,
    /// and the other two setters do the same.
    /// </summary>
    public void SetStartColor(Color value) {
        this.m_StartColor = value;
        base.Refresh();
    }

    public Color GetEndColor() {
        return this.m_EndColor;
    }

    public void SetEndColor(Color value) {
        this.m_EndColor = value;
        base.Refresh();
    }

    public LinearGradientMode GetGradientMode() {
        return this.m_GradientMode;
    }

    public void SetGradientMode(LinearGradientMode value) {
        this.m_GradientMode = value;
        base.Refresh();
    }

    protected override void OnPaintBackground(PaintEventArgs e) {
        Rectangle rectangle = base.ClientRectangle;
        // LinearGradientBrush rejects a rectangle with zero width or height, so a collapsed panel
        // paints nothing.
        if ((rectangle.Height != 0) && (rectangle.Width != 0)) {
            LinearGradientBrush brush = new LinearGradientBrush(rectangle, this.m_StartColor, this.m_EndColor, this.m_GradientMode);
            e.Graphics.FillRectangle(brush, rectangle);
        }
    }
}

//***********************************************
// CollectionHelpers
//***********************************************
static internal class CollectionHelpers
{
    static public List<T> ToList<T>(T[] arr) {
        return new List<T>(arr);
    }

    static public Boolean IsNullOrEmpty(ICollection oCollection) {
        return (null == oCollection)
            || (0 == oCollection.Count);
    }

    static public Boolean IsNullOrEmpty<T>(ICollection<T> oCollection) {
        return (null == oCollection)
            || (0 == oCollection.Count);
    }

    /// <summary>
    /// Null or empty gives true; otherwise the answer comes wholly from
    /// TypeHelpers.AllElementsDefault.
    /// </summary>
    static public Boolean IsEmptyOrFixedSize<T>(IList<T> oCollection) {
        if (IsNullOrEmpty(oCollection)) {
            return true;
        }
        return TypeHelpers.AllElementsDefault(oCollection);
    }

    //ILIST
    public static IList<T> Slice<T>(IList<T> list,
        int? index, int? count)
    {
        return Slice<T>(list, index, count, null);
    }
    /// <summary>
    /// The count argument works as an exclusive end index, not a length. For five items, index 1
    /// and count 3 give items 1 and 2. Index -2 gives start 3 and items 3 and 4. Count -1 gives end
    /// 4.
    /// </summary>
    public static IList<T> Slice<T>(IList<T> list,
        int? index, int? count, int? nStep)
    {
        if (list == null) throw new ArgumentNullException("list");
        // Only an explicit step of 0 is rejected; a null step falls back to 1 below.
        if(nStep.GetValueOrDefault()==0 && nStep!=null)
            throw new ArgumentException("'Step' 0 is not allowed", "step");

        List<T> ret = new List<T>();
        if (list.Count == 0)
            return ret;

        int nstep = (nStep!=null) ? (int)nStep : 1;//nStep가 null일때는 기본값으로 1을 준다
        int nIndex = (index != null) ? (int)index : 0;
        int nCount = (count != null) ? (int)count : list.Count;

        nIndex = (nIndex < 0) ? list.Count + nIndex : nIndex;
        nCount = (nCount < 0) ? list.Count + nCount : nCount;

        // A negative index that is still below zero after adding Count starts at 0, and an end
        // past Count stops at Count.
        nIndex = Math.Max(nIndex, 0);
        nCount = Math.Min(nCount, list.Count);

        for (int i = nIndex; i < nCount; i += nstep)
            ret.Add(list[i]);
        return ret;
    }
    
    /// <summary>
    /// Keys appear in order of first occurrence, and each group keeps the input order of its items.
    /// A null key makes Dictionary throw.
    /// </summary>
    static public Dictionary<K, List<V>> GroupBy<K, V>(ICollection<V> coll,
        KeySelector<V, K> keySelector)
    {
        if (keySelector == null)
        {
            throw new ArgumentNullException("keySelector");
        }

        Dictionary<K, List<V>> result = new Dictionary<K, List<V>>();

        foreach (V item in coll)
        {
            K key = keySelector(item);
            List<V> list;
            if (!result.TryGetValue(key, out list))
            {
                list = new List<V>();
                result.Add(key, list);
            }
            list.Add(item);
        }
        return result;
    }

    static public void AddRange<T>(IList<T> list, IEnumerable<T> items) {
        if (list == null) {
            throw new ArgumentNullException("list");
        }
        // A null source adds nothing rather than throwing.
        if (items == null) {
            return;
        }
        foreach (T t in items) {
            list.Add(t);
        }
    }
    /// <summary>
    /// Keeps the first of each run of equal items in original order, using Contains, so cost grows
    /// with the square of the length.
    /// </summary>
    static public List<T> Distinct<T>(List<T> list) {
        List<T> r = new List<T>();
        foreach (T item in list) {
            if (!r.Contains(item)) {
                r.Add(item);
            }
        }

        return r;
    }
    /// <summary>
    /// For inputs [a,b] and [1,2] it gives [a,1], [a,2], [b,1], [b,2]. An empty inner list gives no
    /// combinations at all.
    /// </summary>
    static public List<List<T>> CartesianProduct<T>(IList<T>[] arrayList) {
        List<List<T>> listRet = new List<List<T>>();
        Dictionary<int, T> dicRecursion = new Dictionary<int, T>();
        FillCartesianProduct(new List<IList<T>>(arrayList),
            0, dicRecursion, listRet);
        return listRet;
    }
    /// <summary>
    /// dicRecursion holds the chosen item per depth and is overwritten on each pass. By the last
    /// depth every earlier depth is filled, so its Count equals the number of input lists.
    /// </summary>
    static private void FillCartesianProduct<T>(IList<IList<T>> listArr, int nDepth,
        Dictionary<int, T> dicRecursion, List<List<T>> listRet) {
        IList<T> list = listArr[nDepth];
        for (int i = 0; i < list.Count; i++) {
            dicRecursion[nDepth] = list[i];
            if (nDepth == listArr.Count - 1) {
                List<T> listCurrent = new List<T>();
                for (int j = 0; j < dicRecursion.Count; j++) {
                    listCurrent.Add(dicRecursion[j]);
                }
                listRet.Add(listCurrent);
            } else {
                FillCartesianProduct(listArr, nDepth + 1, dicRecursion, listRet);
            }
        }
    }
    static public List<T> ToList<T>(ICollection oCollection) {
        if (oCollection == null) {
            throw new ArgumentNullException("oCollection");
        } else {
            // Each element must fit in a T[], or CopyTo throws.
            T[] arrayT = new T[oCollection.Count];
            oCollection.CopyTo(arrayT, 0);
            return new List<T>(arrayT);
        }
    }

    static public bool SequenceEqual<T>(IList<T> listLeft, IList<T> listRight) {
        // Two nulls count as equal, and one null as unequal.
        if ((listLeft == null) || (listRight == null)) {
            return (listLeft == null) && (listRight == null);
        }
        if (listLeft.Count != listRight.Count) {
            return false;
        }
        EqualityComparer<T> comparer = EqualityComparer<T>.Default;
        for (int i = 0; i < listLeft.Count; i++) {
            if (!comparer.Equals(listLeft[i], listRight[i])) {
                return false;
            }
        }
        return true;
    }

    static public Boolean TryGetSingle<T>(IList<T> list,
        out T retVal) {
        return TryGetSingle<T>(list, false, out retVal);
    }
    static public Boolean TryGetSingle<T>(IList<T> list,
        Boolean bNullAllowed, out T retVal) {
        // The result is whatever Descriptions.TryInvoke reports for running GetSingle, so the "not
        // exactly one" exception does not reach the caller through this path.
        return Descriptions.TryInvoke<T>(delegate {
            return CollectionHelpers.GetSingle(list, bNullAllowed);
        }, out retVal);
    }

    static public T GetSingle<T>(IList<T> list) {
        return GetSingle(list, false);
    }
    /// <summary>
    /// Exactly one item returns it. With bNullAllowed, an empty list returns default(T). Any other
    /// count throws, and the message names the actual count.
    /// </summary>
    static public T GetSingle<T>(IList<T> list, Boolean bNullAllowed) {
        if (list.Count == 1) {
            return list[0];
        } else {
            if (bNullAllowed) {
                if (list.Count == 0) {
                    return default(T);
                }
            }
            throw new Exception(string.Format("Collection should have one {0}, but it has {1}", typeof(T), list.Count));
        }
    }

    static public IList<T> Except<T>(IList<T> left, IList<T> right) {
        Guard.ThrowIfNull(left, "left");
        // Duplicates in left are kept, and a null right list returns a copy of left.
        List<T> ret = new List<T>(left.Count);
        foreach (T t in left) {
            if ((right == null) || !right.Contains(t)) {
                ret.Add(t);
            }
        }
        return ret;
    }

    static public T[] ToArray2<T>(IEnumerable<T> enumerable) {
        Guard.ThrowIfNull(enumerable, "enumerable");
        // An input that is already an array is returned as the same instance, so changes to the
        // result change the input.
        if (enumerable is T[]) {
            return (T[])enumerable;
        }
        List<T> temp = new List<T>(enumerable);
        return temp.ToArray();
    }

    static public object CreateGenericList(Type type) {
        Guard.ThrowIfNull(type, "type");
        return TypeHelpers.CreateGenericInstance(typeof(List<>), type, new object[0]);
    }

    static public bool IsListType(Type type) {
        Guard.ThrowIfNull(type, "type");

        if (type.IsArray) {
            return true;
        }

        if (typeof(IList).IsAssignableFrom(type)) {
            return true;
        }

        if (TypeHelpers.TryFindGenericBase(type, typeof(IList<>))) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds a fillable list first and runs proc on it, then converts, because arrays and
    /// read-only collections cannot be filled after creation. Arrays use an ArrayList. A type
    /// deriving from ReadOnlyCollection uses a List of its element type. Any other instantiable
    /// IList type is created directly. Anything else throws.
    /// </summary>
    static public IList CreateList(Type type, Action<IList> proc) {
        Guard.ThrowIfNull(type, "type");
        Guard.ThrowIfNull(proc, "proc");
        IList list;
        Boolean bListToArray = false;
        if (type.IsArray) {
            list = new ArrayList();
            bListToArray = true;
        } else {
            Type genericArgument;
            if (TypeHelpers.TryFindGenericBase(type,
                typeof(ReadOnlyCollection<>),
                out genericArgument)) {
                // genericArgument is the closed ReadOnlyCollection base that was found, so its
                // single type argument is the element type.
                Type elementType = genericArgument.GetGenericArguments()[0];
                Type enumerableType = TypeHelpers.MakeGenericType(
                    typeof(IEnumerable<>), new Type[] { elementType });

                Boolean bConstructorExist = false;
                // This looks for a public constructor with one parameter whose type accepts an
                // IEnumerable of the element type; it throws now, before proc runs, if there is
                // none.
                foreach (ConstructorInfo ci in type.GetConstructors()) {
                    IList<ParameterInfo> parameters = ci.GetParameters();
                    if (parameters.Count == 1) {
                        if (enumerableType.IsAssignableFrom(
                            parameters[0].ParameterType)) {
                            bConstructorExist = true;
                            break;
                        }
                    }
                }
                if (!bConstructorExist) {
                    throw new Exception(string.Format(
                        "Type[{0}] does not have constructor which has IEnumerable<{1}>",
                        type, enumerableType));
                }
                list = (IList)CreateGenericList(elementType);
                bListToArray = true;
            } else
            if ((typeof(IList).IsAssignableFrom(type))
                && (TypeHelpers.IsInstantiable(type))) {
                list = (IList)Activator.CreateInstance(type);
            } else {
                throw new Exception(string.Format("{0} is not valid Interface for IList Type", type));
            }
        }
        proc(list);
        if (bListToArray) {
            if (type.IsArray) {
                list = ((ArrayList)list).ToArray(TypeHelpers.GetListElementType(type));
            } else if (TypeHelpers.TryFindGenericBase(type, typeof(ReadOnlyCollection<>))) {
                // This passes the filled List to the constructor that was confirmed above.
                list = (IList)Activator.CreateInstance(type, list);
            }
        }
        return list;
    }
}

/// <summary>
/// License bound to a type; its key is the type's GUID
/// </summary>
internal sealed class TypeLicense2 : System.ComponentModel.License
{
    private System.Type m_Type = null;

    /// <summary>
    /// System type
    /// </summary>
    public TypeLicense2(Type type, LicenseUsageMode usageMode) {
        // A null type throws NullReferenceException here instead of failing later when LicenseKey
        // is read; usageMode is not stored.
        if (type == null) {
            throw new NullReferenceException();
        }
        this.m_Type = type;
    }

    /// <summary>
    /// Licensed KEY
    /// </summary>
    /// <returns>unique Guid of type</returns>
    public override string LicenseKey {
        get {
            // The key is the type's GUID as text, so every license for the same type has the same
            // key.
            return this.m_Type.GUID.ToString();
        }
    }

    /// <summary>
    /// Dispose current license
    /// </summary>
    public override void Dispose() {
    }
}

internal sealed class AssemblyTokenReader
{
    public AssemblyTokenReader() { }

    public static string GetAssemblyToken()
    {
        // GetCallingAssembly here gives the assembly whose code called this method, so the result
        // depends on the caller.
        return GetAssemblyToken(System.Reflection.Assembly.GetCallingAssembly());
    }

    public static string GetAssemblyToken(Assembly assembly)
    {
        String sAssemblyQualifiedName = (assembly != null ? assembly : System.Reflection.Assembly.GetCallingAssembly()).FullName;

        Int32 nIndex = sAssemblyQualifiedName.LastIndexOf("Version=");
        // Reads 16 characters starting 15 characters after the start of the last "Version=". The
        // position is fixed, so which characters are read depends on how long the version text is.
        return sAssemblyQualifiedName.Substring(nIndex + 14 + 1, 16);
    }
}
