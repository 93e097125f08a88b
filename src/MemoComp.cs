/*
 * Holds a multi-line note for the Inspector and does nothing else.
 */
using UnityEngine;

public class MemoComp : MonoBehaviour
{
    [TextArea(3, 50)]
    public string memoText;
}
