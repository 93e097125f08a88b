using UnityEngine;
using System.Collections;

public static class CoroutineUtil
{
    public static IEnumerator WaitForRealSeconds(float time)/*Time.realtimeSinceStartup 실제 현실의 시간에 기반한 코루틴 지연시간*/{
     
        float start = Time.realtimeSinceStartup;
         
        // Realtime ignores Time.timeScale, so this wait still ends while the game is paused.
        while (Time.realtimeSinceStartup < start + time){
          yield return null;
        }
    }
}
