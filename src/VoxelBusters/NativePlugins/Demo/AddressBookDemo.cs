/*
 * Declares fields for an address book demo: layout sizes, a cap of 50 contacts to render, contact
 * data, pictures and a scroll view.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class AddressBookDemo : NPDisabledFeatureDemo
	{	
		#region Fields
		
		private float				m_eachColumnWidth								= 0;
		private float				m_eachRowHeight									= 150.0f;
		private int					m_maxContactsToRender							= 50;
		private AddressBookContact[] m_contactsInfo;
		private	Texture[]			m_contactPictures;
		private	GUIScrollView		m_contactsScrollView;
		#endregion
	}
}
