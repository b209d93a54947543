// Small working replacement for the time-rewind asset: while not rewinding it records its units and
// the custom values every frame; a rewind steps back through that record and stops at its start.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RewindTimeData
{
	public enum PlType { Play }
	public Vector3[] positions;
	public Quaternion[] rotations;
	public float[] floats;
	public bool[] bools;
	public List<(GameObject obj, string clip)> clips = new List<(GameObject, string)>();
}

public class RewindManager : MonoBehaviour
{
	public static GameObject RewindObj;
	public static float[] MyRewindFloat = new float[2];
	public static bool[] MyRewindBool = new bool[2];
	public static float RewindSpeed = 1f;
	public static bool RewindStarted;
	public GameObject[] RewUnits = new GameObject[0];
	static List<RewindTimeData> record = new List<RewindTimeData>();
	static float at;

	void Awake()
	{
		RewindObj = gameObject;
		RewindStarted = false;
		record.Clear();
	}

	void Update()
	{
		if (!RewindStarted)
			record.Add(new RewindTimeData
			{
				positions = RewUnits.Select(u => u ? u.transform.position : default).ToArray(),
				rotations = RewUnits.Select(u => u ? u.transform.rotation : default).ToArray(),
				floats = MyRewindFloat.ToArray(),
				bools = MyRewindBool.ToArray()
			});
		if (Input.GetKeyDown(KeyCode.S))
			StartRewind();
		if (Input.GetKeyUp(KeyCode.S))
			StopRewind();
		if (!RewindStarted)
			return;
		int from = (int)at;
		at = System.MathF.Max(at - RewindSpeed, 0);
		// A clip noted at a frame the rewind passes plays again.
		for (int f = from; f > (int)at; f--)
			foreach (var (obj, clip) in record[f].clips)
				obj.GetComponent<Animation>().Play(clip);
		RewindTimeData frame = record[(int)at];
		for (int i = 0; i < RewUnits.Length; i++)
			if (RewUnits[i])
			{
				RewUnits[i].transform.position = frame.positions[i];
				RewUnits[i].transform.rotation = frame.rotations[i];
			}
		frame.floats.CopyTo(MyRewindFloat, 0);
		frame.bools.CopyTo(MyRewindBool, 0);
		if (at == 0)
			StopRewind();
	}

	public static void StartRewind()
	{
		RewindStarted = true;
		at = record.Count - 1;
		FreezeAll();
	}

	// Recording goes on from the point the rewind reached.
	public static void StopRewind()
	{
		if (!RewindStarted)
			return;
		RewindStarted = false;
		record.RemoveRange((int)at + 1, record.Count - (int)at - 1);
		UnfreezeAll();
	}

	static IEnumerable<Rigidbody> Bodies() =>
		RewindObj.GetComponent<RewindManager>().RewUnits.Where(u => u).Select(u => u.GetComponent<Rigidbody>()).Where(b => b);

	public static void FreezeAll()
	{
		foreach (Rigidbody b in Bodies())
			b.isKinematic = true;
	}

	public static void UnfreezeAll()
	{
		foreach (Rigidbody b in Bodies())
			b.isKinematic = false;
	}

	public static void RecAnimationPoint(GameObject obj, string clip, RewindTimeData.PlType type) => record[record.Count - 1].clips.Add((obj, clip));
}
