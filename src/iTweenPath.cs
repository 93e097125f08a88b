/*
 * Named waypoint path. Each enabled instance registers itself in a static table keyed by its
 * lowercased pathName, so other code can fetch its nodes or closed state by name. The selection
 * gizmo draws the path, in world space when isLocal is set, plus a sphere at testPercent.
 * MakePosCache samples the path into 101 points spaced by roughly equal arc length. pointOnPath
 * and PutOnPath interpolate between those samples, so the cache must be built before they return
 * real positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class iTweenPath : MonoBehaviour{
    public string pathName = string.Empty;
    public Color pathColor = Color.cyan;
    public List<Vector3> nodes = new List<Vector3>{Vector3.zero,Vector3.zero};
    public bool isClosedPath;
    public string initialName = string.Empty;
    public int nodeCount;
    public bool initialized;
    public float gizmoSize = 0.5f;
    public Vector3[] posCache;
    public float testPercent;
    public bool isLocal;
    private Vector3[] localPath;

    void OnEnable(){
		// A path enabled later under the same name replaces the earlier entry.
		if (paths.ContainsKey(pathName.ToLower())){
			paths.Remove(pathName.ToLower());
		}
		paths.Add(pathName.ToLower(),this);
    }

    void OnDisable(){
		// A disabled, destroyed or unloaded path leaves the table, unless a later one took its name.
		string key = pathName.ToLower();
		if (paths.ContainsKey(key) && paths[key] == this){
			paths.Remove(key);
		}
    }

    void OnDrawGizmosSelected(){
        if(enabled){
            if(nodes.Count > 0){
                if(isLocal){
                    // The world-space buffer is reused across gizmo draws and reallocated only
                    // when the node count changes.
                    if(localPath == null || localPath.Length != nodes.Count)
                        localPath = new Vector3[nodes.Count];

                    for(int i=0; i<localPath.Length; i++)
                        localPath[i] = transform.TransformPoint(nodes[i]);
                    iTween.DrawPath(localPath, pathColor);
                }else{
                    iTween.DrawPath(nodes.ToArray(), pathColor);
                }
            }

            if(testPercent > 0){
                if(isLocal){
                    Gizmos.DrawSphere(iTween.PointOnPath(localPath, testPercent), gizmoSize);
                }else{
                    Gizmos.DrawSphere(iTween.PointOnPath(nodes.ToArray(), testPercent), gizmoSize);
                }
            }
        }
    }

    //return path nodes of path.
    public Vector3[] getMyPath(){
        return nodes.ToArray();
    }


    /// <summary>
    /// Shared by every instance; keys are always lowercased.
    /// </summary>
    public static Dictionary<string,iTweenPath> paths = new Dictionary<string,iTweenPath>();

    /*
     * Static function : you can get the other path's nodes.
     */
	public static Vector3[] GetPath(string requestedName){
        // Lowercased to match registration, so "Path" and "path" find the same entry.
        requestedName = requestedName.ToLower();

        if(paths.ContainsKey(requestedName)){
            // ToArray returns a new array, so callers can change it without touching nodes.
            return paths[requestedName].nodes.ToArray();
        }else{
            Debug.Log("No path with that name exists! Are you sure you wrote it correctly?");
            return null;
        }
    }

	//you can get the other path's status for closed path.
	public static bool GetClosedPath(string requestedName){
        requestedName = requestedName.ToLower();

        if(paths.ContainsKey(requestedName)){
            return paths[requestedName].isClosedPath;
        }else{
            Debug.Log("No path with that name exists! Are you sure you wrote it correctly?");
            return false;
        }
    }

    

    //MakePosCache()
    public void MakePosCache(){
        if(posCache!= null && posCache.Length == 100) return;


        // Looks this path up by name, so it must already be registered, which happens when it is
        // enabled.
        Vector3[] path = GetPath(pathName);
        float len = iTween.PathLength(path);
        
        // Target arc length between neighbouring cache samples.
        float eachLen = len/100;
        
        posCache = new Vector3[101];

        float nextLen = 0;

        posCache[0] = iTween.PointOnPath(path, 0);
        posCache[100] = iTween.PointOnPath(path, 1);

        for(int i=1; i<100; i++){
            float prePers = (i-1)/100f;

            // Chord length covered by a uniform 1% step starting at (i-1)/100.
            float subLen = Vector3.Distance( iTween.PointOnPath(path,prePers),iTween.PointOnPath(path,prePers+0.01f) );
            // Scales the parameter step so that it covers eachLen: with eachLen 2 and subLen 4 the
            // ratio is 0.5, so the parameter advances 0.005.
            float ratio = eachLen/subLen;
            posCache[i] = iTween.PointOnPath(path, nextLen+0.01f*ratio);

            nextLen += 0.01f*ratio;
        }
   }

    //pointOnPath( [0, 1] )
    public Vector3 pointOnPath(float p){
        // Returns the origin until the cache has been built.
        if(posCache == null || posCache.Length<100) return Vector3.zero;

        // p is clamped and scaled to a cache index: p 0.374 gives 37.4, so the result lies 40% of
        // the way from posCache[37] to posCache[38]. An exact index gives f equal to c, and that
        // sample is returned.
        float pers = Mathf.Clamp01(p)*100.0f;
        int f = Mathf.FloorToInt( pers );
        int c = Mathf.CeilToInt( pers );
        return Vector3.Lerp( posCache[f],posCache[c], Mathf.InverseLerp(f*1.0f,c,pers) );
    }

    //PutOnPath(GameObject, [0, 1])
    public void PutOnPath(GameObject obj, float p){
        if(posCache == null || posCache.Length<100){
            // Without a cache, the object is placed at the origin.
            obj.transform.position = Vector3.zero;
            return;
        }

        float pers = Mathf.Clamp01(p)*100.0f;
        int f = Mathf.FloorToInt( pers );
        int c = Mathf.CeilToInt( pers );
        // Same clamp and interpolation as pointOnPath.
        obj.transform.position =  Vector3.Lerp( posCache[f],posCache[c],Mathf.InverseLerp(f*1.0f,c,pers));
    }
}
