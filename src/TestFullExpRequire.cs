using UnityEngine;

[ExecuteInEditMode]
public class TestFullExpRequire : MonoBehaviour
{
    public float arg = 11;
    public int maxLevel = 30;
    public int initExp = 200;

    public int checkStep;

    private void OnEnable()
    {
        Debug.Log("exp = " + initExp * 100f / arg * (Mathf.Pow(1 + arg / 100, maxLevel - 1) - 1));

        // expToNextStep - expToStep is one step's own need, initExp*(1+arg/100)^checkStep: with 200 and 11, step 0
        // gives 200 and step 1 gives 222.
        float expToStep = initExp * 100f / arg * (Mathf.Pow(1 + arg / 100, checkStep) - 1);
        float expToNextStep = initExp * 100f / arg * (Mathf.Pow(1 + arg / 100, checkStep + 1) - 1);

        Debug.Log("reqExp = " + (expToNextStep - expToStep));
    }
}
