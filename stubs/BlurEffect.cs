// Stand-in for the BlurEffect image effect of a camera: a renderer part, so being switched on or
// off (Behaviour.enabled) is all it does here.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
	public int iterations;
	public float blurSpread;
}
