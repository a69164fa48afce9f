/*
 * Stand-in for an asset that cannot be had here: the VoxelBusters native plug-in, whose two demo
 * classes in src/VoxelBusters derive from these empty types.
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
