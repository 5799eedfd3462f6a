// Stand-in for uTools: the colour tween TitleManager switches on. Nothing is drawn, so its
// enabled flag is all it holds.
using UnityEngine;

namespace uTools
{
	public class uTweenColor : MonoBehaviour
	{
	}
}
