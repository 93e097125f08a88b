/*
 * Extends the named path with per-node speeds and a randomly shifted copy of its nodes. It also
 * keeps one static 1000-point sampling of a named path in pathMap. GetSpeed fetches a registered
 * path's speeds by name, the same way GetPath fetches nodes.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Pixelplacement/iTweenPathExtand")]
public class iTweenPathExtand : iTweenPath{
    static public Vector3[] pathMap;

    public List<float> nodeSpeed = new List<float>{1,1};
    public Dictionary<int,Transform> nodeLinked;

    public Vector4 randomRange;
    public Transform pathTarget;
    
    /*
     * static functions
     */
    public static void MakePathMap(string path){    //create pathmap for collision detection.
        // Allocated once and refilled on every call; samples sit at i/1000, so the last one is at
        // 0.999, not at the path end.
        if(pathMap == null) pathMap = new Vector3[1000];

        Vector3[] paths = iTweenPath.GetPath(path);
        for(int i = 0; i<1000; i++)pathMap[i] = iTween.PointOnPath(paths,i/1000.0f);
	}

    //return speed status
    public float[] getMySpeed(){
        return nodeSpeed.ToArray();
    }


    //get relative position for pathmap.
    public Vector3 pointOnPathInLocal(Vector3[] path, float percent) {
        Vector3 targetLocation = iTween.PointOnPath(path, percent);
        // Returned as an offset from this object's position, not as a world point.
        return targetLocation - transform.position;
    }

    //get path nodes using random.
    public Vector3[] getPathRandomMove(float zOffset = 0){
        // getMyPath returns a copy, so shifting it leaves nodes unchanged.
        Vector3[] path = getMyPath();

        // x is drawn from randomRange.x to randomRange.z, and y from randomRange.y to
        // randomRange.w.
        Vector2 nR = new Vector2(Random.Range(randomRange.x,randomRange.z), Random.Range(randomRange.y,randomRange.w));   //random value
        Vector2 dtR = new Vector2(transform.position.x-nR.x, transform.position.y-nR.y);    //moving vector

        for(int i=0; i<path.Length; i++){
            // Every node moves by the same amount, so a node at this object's position lands on
            // the random point. Position (5,0) with random point (2,1) gives dtR (3,-1), which
            // shifts the nodes by (-3,+1). Only zOffset is added to z.
            path[i] = new Vector3(path[i].x-dtR.x,path[i].y-dtR.y,path[i].z+zOffset);
        }
        return path;
    }

    public static float[] GetSpeed(string requestedName){
        requestedName = requestedName.ToLower();

        if(iTweenPath.paths.ContainsKey(requestedName)){
            // The registered entry is cast to this type to reach its speed list.
            return (iTweenPath.paths[requestedName] as iTweenPathExtand).nodeSpeed.ToArray();
        }else{
            Debug.Log("No path with that name exists! Are you sure you wrote it correctly?");
            return null;
        }
    }
}
