/*
 * Shows an integer with one digit mesh per MeshFilter slot, left to right, and hides slots past
 * the last digit.
 */
using UnityEngine;

public class DCMeshNumberArray : MonoBehaviour
{
    public Mesh[] numberMeshs;
    public MeshFilter[] numberObject;

    public void DisplayNumber(int num)
    {
        string numText = num.ToString();

        for (int i = 0; i < numberObject.Length; i++)
        {
            if (i >= numText.Length)
            {
                numberObject[i].gameObject.SetActive(false);
                continue;
            }
            else
            {
                numberObject[i].gameObject.SetActive(true);
            }

            int digit = int.Parse(numText.Substring(i, 1));

            // numberMeshs is indexed by digit value. For example, 42 on three slots gives slot 0
            // numberMeshs[4] and slot 1 numberMeshs[2], and slot 2 is hidden.
            numberObject[i].mesh = numberMeshs[digit];
        }
    }

}
