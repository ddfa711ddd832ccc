// Stand-ins for the asset-store plug-ins that src/ uses: iTween's MoveBy, Control Freak 2's axes,
// Standard Assets' free-look camera, Realistic Car Controller's controller and camera, and the rope.
// Each holds what the scripts read and write; no driving, camera or rope physics is rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>iTween: MoveBy moves an object by "x" over "time" seconds of scaled time.</summary>
public class iTween : MonoBehaviour
{
	float amount, time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.amount = Convert.ToSingle(args["x"] ?? 0f);
		tween.time = Convert.ToSingle(args["time"] ?? 1f);
	}

	void Update()
	{
		float before = Math.Min(elapsed / time, 1);
		elapsed += Time.deltaTime;
		float now = Math.Min(elapsed / time, 1);
		transform.Translate(new Vector3(amount * (now - before), 0, 0));
		if (now >= 1) Destroy(this);
	}
}

/// <summary>Realistic Car Controller: the controls the scripts switch and the throttle they read.</summary>
public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool canControl = true;
	/// <summary>The throttle the player holds.</summary>
	public float gasInput;
}

public class RCC_Camera : MonoBehaviour
{
	public RCC_CarControllerV3 playerCar;
}

/// <summary>The rope with a coil: -1, 0 or 1 pays out, holds or winds.</summary>
public class LogicRopeWithCoil : MonoBehaviour
{
	public int myState;
}

namespace ControlFreak2
{
	/// <summary>The touch controls' axes; each is 0 until the controls (the host's part) set it.</summary>
	public static class CF2Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
		public static void SetAxis(string name, float value) => axes[name] = value;
	}
}

namespace UnityStandardAssets.Cameras
{
	public class FreeLookCam : MonoBehaviour
	{
		public float m_LookAngle;
		/// <summary>What the camera follows.</summary>
		public Transform Target { get; private set; }
		public void SetTarget(Transform newTransform) => Target = newTransform;
	}

	public class ProtectCameraFromWallClip : MonoBehaviour
	{
		public float closestDistance = 0.5f;
	}
}

namespace UnityStandardAssets.Utility
{
	/// <summary>Nothing of the utility scripts is used; the namespace is imported.</summary>
	internal static class UtilityScripts { }
}
