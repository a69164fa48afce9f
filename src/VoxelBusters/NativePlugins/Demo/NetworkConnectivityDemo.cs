/*
 * Declares a network connectivity demo class that adds no members to NPDisabledFeatureDemo.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class NetworkConnectivityDemo : NPDisabledFeatureDemo
	{	
		#region Fields
		#endregion
	}
}
