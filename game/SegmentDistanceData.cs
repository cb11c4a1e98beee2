using UnityScript.Lang;

/// <summary>
/// For each of the 20 levels, the distance travelled along that level's move path at each of
/// segmentCount equal steps of path percentage, where iTween.PutOnPath places a piece. The steps
/// are equal in percentage, not in distance, so the distances bunch where the waypoints do.
/// GameManager.GetSegmentDistance reads the row of the current level. Every level shares one
/// path, so one row of 100 steps serves all 20.
/// </summary>
public class SegmentDistanceData
{
	private static Array sharedPath = new Array(new object[] {
		0f, 0.449f, 1.064f, 1.801f, 2.618f, 3.471f, 4.354f, 5.323f, 6.349f, 7.4f,
		8.443f, 9.454f, 10.471f, 11.49f, 12.499f, 13.485f, 14.434f, 15.343f, 16.221f, 17.082f,
		17.937f, 18.799f, 19.68f, 20.574f, 21.462f, 22.328f, 23.156f, 23.942f, 24.71f, 25.448f,
		26.141f, 26.775f, 27.337f, 27.834f, 28.276f, 28.667f, 29.014f, 29.323f, 29.587f, 29.813f,
		30.016f, 30.207f, 30.391f, 30.568f, 30.743f, 30.92f, 31.097f, 31.27f, 31.436f, 31.596f,
		31.753f, 31.91f, 32.07f, 32.236f, 32.409f, 32.585f, 32.762f, 32.938f, 33.115f, 33.298f,
		33.489f, 33.692f, 33.919f, 34.182f, 34.491f, 34.839f, 35.23f, 35.671f, 36.169f, 36.731f,
		37.364f, 38.057f, 38.795f, 39.564f, 40.349f, 41.177f, 42.044f, 42.932f, 43.825f, 44.706f,
		45.569f, 46.424f, 47.284f, 48.163f, 49.071f, 50.021f, 51.007f, 52.016f, 53.035f, 54.051f,
		55.062f, 56.105f, 57.157f, 58.183f, 59.152f, 60.034f, 60.887f, 61.704f, 62.442f, 63.057f
	});
	
	public static Array segmentDistanceData = new Array(new object[] {
		sharedPath, sharedPath, sharedPath, sharedPath, sharedPath, sharedPath, sharedPath, sharedPath, sharedPath, sharedPath,
		sharedPath, sharedPath, sharedPath, sharedPath, sharedPath, sharedPath, sharedPath, sharedPath, sharedPath, sharedPath
	});
}
