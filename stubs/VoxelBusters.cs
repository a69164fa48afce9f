/*
 * Stand-ins for two assets that cannot be had here: the VoxelBusters native plug-in, whose two demo
 * classes in src/VoxelBusters derive from these empty types, and FloatingNumbers, which PopUpDialog
 * names in a using and uses nothing of.
 */
namespace VoxelBusters.NativePlugins.Demo {
	public class NPDisabledFeatureDemo : UnityEngine.MonoBehaviour { }
}

namespace VoxelBusters.NativePlugins {
	public class AddressBookContact { }
}

namespace VoxelBusters.Utility {
	public class GUIScrollView { }
}

namespace FloatingNumbers { class Unused { } }
