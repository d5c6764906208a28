// Plain stand-in for ZWCAD's .NET API (ZwManaged), written from this project's calls: it is not ZWCAD.
// A drawing's objects live in memory; transactions neither lock nor roll back, and an erased object
// may still be opened.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead,
        ForWrite
    }

    public class Database
    {
        private readonly List<DBObject> _objects = new List<DBObject>();

        public Database()
        {
            TransactionManager = new TransactionManager(this);
            NamedObjectsDictionaryId = Add(new DBDictionary());
            RegAppTableId = Add(new RegAppTable());
            BlockTable blocks = new BlockTable();
            BlockTableId = Add(blocks);
            blocks.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
        }

        public event ObjectErasedEventHandler ObjectErased;

        public TransactionManager TransactionManager { get; }
        public ObjectId NamedObjectsDictionaryId { get; }
        public ObjectId RegAppTableId { get; }
        public ObjectId BlockTableId { get; }

        internal ObjectId Add(DBObject obj)
        {
            if (obj.Database == null)
            {
                _objects.Add(obj);
                obj.Database = this;
                obj.ObjectId = new ObjectId(obj, _objects.Count);
            }
            return obj.ObjectId;
        }

        internal ObjectId Find(long handle)
        {
            DBObject obj = _objects.Find(o => o.ObjectId.Handle.Value == handle && !o.IsErased);
            return obj == null ? ObjectId.Null : obj.ObjectId;
        }

        internal void OnErased(DBObject obj)
        {
            ObjectErased?.Invoke(this, new ObjectErasedEventArgs(obj));
        }
    }

    public class TransactionManager
    {
        private readonly Database _db;

        internal TransactionManager(Database db)
        {
            _db = db;
        }

        public Transaction StartTransaction()
        {
            return new Transaction(_db);
        }
    }

    public class Transaction : IDisposable
    {
        private readonly Database _db;

        internal Transaction(Database db)
        {
            _db = db;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            return GetObject(id, mode, false);
        }

        /// <summary>
        /// Here the mode and openErased are ignored, so an object opened ForRead can still be
        /// changed. ZWCAD opens it read-only. A null id throws ArgumentException here, where ZWCAD
        /// throws its own Runtime.Exception with NullObjectId.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            if (!id.IsValid)
                throw new ArgumentException(ErrorStatus.NullObjectId.ToString());
            return id.Object;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (add)
                _db.Add(obj);
        }

        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }

    public struct Handle
    {
        internal Handle(long value)
        {
            Value = value;
        }

        public long Value { get; }

        public override string ToString()
        {
            return Value.ToString("X");
        }
    }

    public struct ObjectId
    {
        public static readonly ObjectId Null = new ObjectId();

        internal ObjectId(DBObject obj, long handle)
        {
            Object = obj;
            Handle = new Handle(handle);
        }

        internal DBObject Object { get; }
        public Handle Handle { get; }
        public bool IsValid { get { return Object != null; } }
    }

    public class ObjectIdCollection : Collection<ObjectId>
    {
        public ObjectIdCollection()
        {
        }

        public ObjectIdCollection(ObjectId[] ids) : base(ids.ToList())
        {
        }
    }

    public abstract class DBObject : DisposableWrapper
    {
        private readonly Dictionary<string, List<TypedValue>> _xdata = new Dictionary<string, List<TypedValue>>();

        internal Database Database { get; set; }
        public ObjectId ObjectId { get; internal set; }
        public bool IsErased { get; private set; }

        // Each (1001 application) item starts the values of that application, which replace its old ones.
        public ResultBuffer XData
        {
            // This setter never checks the application name against the RegAppTable. ZWCAD rejects
            // xdata for an application that is not registered.
            set
            {
                List<TypedValue> values = null;
                foreach (TypedValue item in value)
                {
                    if (item.TypeCode == 1001)
                        _xdata[(string)item.Value] = values = new List<TypedValue>();
                    else if (values != null)
                        values.Add(item);
                }
            }
        }

        public ResultBuffer GetXDataForApplication(string applicationName)
        {
            List<TypedValue> values;
            if (!_xdata.TryGetValue(applicationName, out values))
                return null;
            return new ResultBuffer(new[] { new TypedValue(1001, applicationName) }.Concat(values).ToArray());
        }

        /// <summary>
        /// Does nothing in this stub, because every object handed out here can already be written.
        /// In ZWCAD it turns a read-open object into a write-open one.
        /// </summary>
        public void UpgradeOpen()
        {
        }

        public void Erase()
        {
            Erase(true);
        }

        // Erase(false) brings the object back, as undoing its erase does; both raise ObjectErased.
        public void Erase(bool erasing)
        {
            IsErased = erasing;
            Database.OnErased(this);
        }
    }

    public abstract class Entity : DBObject
    {
    }

    public class BlockReference : Entity
    {
        private readonly ObjectId _blockTableRecord;

        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            _blockTableRecord = blockTableRecord;
            AttributeCollection = new AttributeCollection(this);
        }

        public string Name { get { return ((BlockTableRecord)_blockTableRecord.Object).Name; } }
        public Point3d Position { get; }
        public AttributeCollection AttributeCollection { get; }
    }

    public class AttributeCollection : IEnumerable<ObjectId>
    {
        private readonly BlockReference _owner;
        private readonly List<ObjectId> _ids = new List<ObjectId>();

        internal AttributeCollection(BlockReference owner)
        {
            _owner = owner;
        }

        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            ObjectId id = _owner.Database.Add(attribute);
            _ids.Add(id);
            return id;
        }

        public IEnumerator<ObjectId> GetEnumerator()
        {
            return _ids.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class AttributeReference : Entity
    {
        public string Tag { get; set; }
        public string TextString { get; set; }
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public abstract class SymbolTable : DBObject
    {
        private readonly Dictionary<string, ObjectId> _records = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A missing name throws KeyNotFoundException here, not ZWCAD's Runtime.Exception with
        /// KeyNotFound.
        /// </summary>
        public ObjectId this[string name] { get { return _records[name]; } }

        public bool Has(string name)
        {
            return _records.ContainsKey(name);
        }

        /// <summary>
        /// A second record with the same name silently replaces the first here. ZWCAD refuses a
        /// duplicate record name.
        /// </summary>
        public ObjectId Add(SymbolTableRecord record)
        {
            return _records[record.Name] = Database.Add(record);
        }
    }

    public class RegAppTable : SymbolTable
    {
    }

    public class RegAppTableRecord : SymbolTableRecord
    {
    }

    public class BlockTable : SymbolTable
    {
    }

    // Enumerates its entities that are not erased.
    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        private readonly List<Entity> _entities = new List<Entity>();

        public ObjectId AppendEntity(Entity entity)
        {
            _entities.Add(entity);
            return Database.Add(entity);
        }

        public IEnumerator<ObjectId> GetEnumerator()
        {
            return _entities.Where(e => !e.IsErased).Select(e => e.ObjectId).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class DBDictionary : DBObject
    {
        /// <summary>
        /// Keys are case-sensitive in this stub, unlike ZWCAD's dictionaries, which ignore case.
        /// </summary>
        private readonly Dictionary<string, ObjectId> _entries = new Dictionary<string, ObjectId>();

        public bool Contains(string searchKey)
        {
            return _entries.ContainsKey(searchKey);
        }

        public ObjectId GetAt(string entryName)
        {
            return _entries[entryName];
        }

        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            return _entries[searchKey] = Database.Add(newValue);
        }
    }

    public class Group : DBObject
    {
        private readonly List<ObjectId> _ids = new List<ObjectId>();

        public void Append(ObjectId id)
        {
            _ids.Add(id);
        }

        public ObjectId[] GetAllEntityIds()
        {
            return _ids.ToArray();
        }
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        public short TypeCode { get; }
        public object Value { get; }

        public override string ToString()
        {
            return "(" + TypeCode + "," + Value + ")";
        }
    }

    public class ResultBuffer : DisposableWrapper, IEnumerable<TypedValue>
    {
        private readonly TypedValue[] _values;

        public ResultBuffer(params TypedValue[] values)
        {
            _values = values;
        }

        public TypedValue[] AsArray()
        {
            return (TypedValue[])_values.Clone();
        }

        public IEnumerator<TypedValue> GetEnumerator()
        {
            return ((IEnumerable<TypedValue>)_values).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public delegate void ObjectErasedEventHandler(object sender, ObjectErasedEventArgs e);

    public class ObjectErasedEventArgs : EventArgs
    {
        internal ObjectErasedEventArgs(DBObject obj)
        {
            DBObject = obj;
            Erased = obj.IsErased;
        }

        public DBObject DBObject { get; }
        public bool Erased { get; }
    }
}
