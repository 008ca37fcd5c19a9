// Stand-in for the minimap asset, which can't be had here: it holds the target the map follows and
// draws nothing.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
	public GameObject m_Target;
}
