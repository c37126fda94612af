// Stand-ins for the store assets that the scripts use, each only what they call.
using UnityEngine;

namespace EVP
{
	// The vehicle kit's input: the player's drill and cutter buttons set these.
	public class VehicleStandardInput
	{
		public static bool Drilling, Cutter;
	}
}

// The camera effect pack's earthquake filter, switched by enabled.
public class CameraFilterPack_FX_EarthQuake : MonoBehaviour { }

// The tween kit's scale tween, switched by enabled.
public class TweenScale : MonoBehaviour { }

// The mesh-explosion asset.
public class ExplodeMesh : MonoBehaviour
{
	public void DivideMesh () => Debug.Log (gameObject.name + ": mesh divided");
}
