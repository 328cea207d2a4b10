/*
 * Abstract base for type-specific JSON converters: subclasses declare which types they handle,
 * writing delegates to a new JsonDeserializer, and reading must be overridden.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using PrileDex.Transmute.Bookmarks.Structure;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Processing;
internal abstract class ObjectSerializer {
    protected ObjectSerializer() {
    }

    public virtual void Serialize(JsonTextWriter writer, object value) {
        JsonDeserializer serializer = new JsonDeserializer();
        serializer.Serialize(writer, value);
    }

    /// <summary>
    /// Subclasses that read must override this; the default throws with the runtime type name in
    /// the message.
    /// </summary>
    public virtual object Deserialize(JsonReader reader, System.Type type) {
        throw new NotImplementedException(string.Format(StringLookup.GetString(-1911987772),
        this.GetType().Name));
    }

    public abstract bool SupportsType(Type type);
}
