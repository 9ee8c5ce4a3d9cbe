/*
 * A typed view of one car entry. Scalar properties go through the base Get and Set. Reference
 * properties resolve an item through Ref into a cached backing field, and the two item lists go
 * through GetList. The new-car flag can only be written, and isSchoolBus, toshow and the speed and
 * handling additions can only be read.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDECarData : IGDEData, IGDEPropertyIsunlock, IGDEPropertyUnLockItem
    {
        GDEUnLockItemData _unLockItem, _upgradeItem;
        List<GDEItemData> _paint_list, _wheel_list;
        GDEItemData _nowpaint, _nowwheel, _temppaint, _tempwheel;

        public GDECarData(string key) : base(key) { }

        public bool isunlock { get => Get<bool>(); set => Set(value); }
        public GDEUnLockItemData unLockItem => Ref(ref _unLockItem);
        public GDEUnLockItemData upgradeItem => Ref(ref _upgradeItem);
        public List<GDEItemData> paint_list => GetList(ref _paint_list);
        public List<GDEItemData> wheel_list => GetList(ref _wheel_list);
        /// <summary>
        /// The setter caches the object and stores only its Key, so value must not be null. The
        /// same holds for the other three item setters.
        /// </summary>
        public GDEItemData nowpaint { get => Ref(ref _nowpaint); set { _nowpaint = value; Set(value.Key); } }
        public GDEItemData nowwheel { get => Ref(ref _nowwheel); set { _nowwheel = value; Set(value.Key); } }
        public GDEItemData temppaint { get => Ref(ref _temppaint); set { _temppaint = value; Set(value.Key); } }
        public GDEItemData tempwheel { get => Ref(ref _tempwheel); set { _tempwheel = value; Set(value.Key); } }
        public int nowLevel { get => Get<int>(); set => Set(value); }
        public bool isSchoolBus => Get<bool>();
        public bool showNewCarFlag { set => Set(value); }
        public string toshow => Get<string>();
        public float speed { get => Get<float>(); set => Set(value); }
        public float speedAdd => Get<float>();
        public float handl => Get<float>();
        public float handlAdd => Get<float>();
    }
}
