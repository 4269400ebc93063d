using UnityEngine;

/// <summary>
/// One entry a step of the scene, true once that step is done; showHint points at the first that
/// is not.
/// </summary>
public class unlockScene : MonoBehaviour {

	public bool[] IsWorkDone;
}
