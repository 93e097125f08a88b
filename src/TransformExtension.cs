/*
 * Extension helpers for transforms: resetting local placement, removing or hiding children,
 * filling a parent with a single prefab instance, stretching a RectTransform over its parent, and
 * finding a signed 2D angle toward a target. The Fill methods build on ClearChild and ResetPos, so
 * a new child ends at the local origin with unit scale and no rotation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public static class TransformExtension
{

    public static void ResetPos(this Transform trans)
    {
        trans.localScale = Vector3.one;
        trans.localEulerAngles = Vector3.zero;
        trans.localPosition = Vector3.zero;
    }

    public static void ClearChild(this Transform trans)
    {
        // Walking backward keeps indexes valid while children are removed. Destroy is deferred
        // until after the current update, so destroyed children still count in childCount until
        // then.
        for (int i = trans.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(trans.GetChild(i).gameObject);
        }
    }

    public static void DisableChild(this Transform trans)
    {
        for (int i = trans.childCount - 1; i >= 0; i--)
        {
            trans.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Without dontTouchSameObj, every child is destroyed and a fresh copy of prefab is added. With
    /// it, children whose name minus "(Clone)" equals the prefab name are kept, reactivated and
    /// reset, all others are destroyed, and an instance is created only if none matched. For
    /// example, prefab "Icon" over children "Icon(Clone)" and "Bar(Clone)" keeps the Icon, removes
    /// Bar and returns the kept Icon.
    /// </summary>
    public static Transform FillObject(this Transform trans, GameObject prefab, bool dontTouchSameObj = false)
    {
        if (dontTouchSameObj == false)
        {
            ClearChild(trans);
            GameObject obj = GameObject.Instantiate(prefab);
            obj.transform.SetParent(trans);
            obj.transform.ResetPos();
            return obj.transform;
        }
        else
        {
            GameObject ob = null;

            for (int i = trans.childCount - 1; i >= 0; i--)
            {
                if (trans.GetChild(i).name.Replace("(Clone)", string.Empty) == prefab.name)
                {
                    // If several children match, all are kept, and the one with the lowest index
                    // is returned because it is visited last.
                    ob = trans.GetChild(i).gameObject;
                    ob.gameObject.SetActive(true);
                    ob.transform.ResetPos();
                }
                else
                {
                    GameObject.Destroy(trans.GetChild(i).gameObject);
                }
            }

            if (ob == null)
            {

                GameObject obj = GameObject.Instantiate(prefab);
                obj.transform.SetParent(trans);
                obj.transform.ResetPos();
                return obj.transform;

            }
            else
            {
                return ob.transform;
            }
        }
    }

    public static Transform FillObjectFromResource(this Transform trans, string resourcePath, bool dontTouchSameObj = false)
    {

        // Follows the same steps as FillObject, after first loading the prefab from a Resources
        // path.
        GameObject prefab = Resources.Load<GameObject>(resourcePath);

        if (dontTouchSameObj == false)
        {
            ClearChild(trans);
            GameObject obj = GameObject.Instantiate(prefab);
            obj.transform.SetParent(trans);
            obj.transform.ResetPos();
            return obj.transform;
        }
        else
        {
            GameObject ob = null;

            for (int i = trans.childCount - 1; i >= 0; i--)
            {
                if (trans.GetChild(i).name.Replace("(Clone)", string.Empty) == prefab.name)
                {
                    ob = trans.GetChild(i).gameObject;
                    ob.gameObject.SetActive(true);
                    ob.transform.ResetPos();
                }
                else
                {
                    GameObject.Destroy(trans.GetChild(i).gameObject);
                }
            }

            if (ob == null)
            {
                GameObject obj = GameObject.Instantiate(prefab);
                obj.transform.SetParent(trans);
                obj.transform.ResetPos();
                return obj.transform;
            }
            else
            {
                return ob.transform;
            }
        }
    }

    public static void RectToFill(this RectTransform rect, float extendSize = 0)
    {
        // With anchors at 0 and 1 the rect follows its parent's size, and sizeDelta adds to it: an
        // extendSize of 10 makes it 10 units wider and taller, centred.
        rect.sizeDelta = new Vector2(extendSize, extendSize);

        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.transform.localPosition = Vector3.zero;
        rect.transform.localScale = Vector3.one;
        rect.pivot = Vector2.one * 0.5f;
    }

    public static float AngleToTarget2D(this Transform t, Transform target)
    {
        Vector3 relative = target.position - t.position;

        // The result is the angle from up to the target in degrees, positive when the target lies
        // to the left: left gives 90, right -90, straight up 0 and straight down -180.
        float angleFromLeft = Vector3.Angle(Vector3.left, relative);

        float angle;

        if (angleFromLeft < 90)
        {
            angle = Vector3.Angle(Vector3.up, relative);
        }
        else
        {
            angle = Vector3.Angle(Vector3.up, relative) * -1;
        }

        return angle;
    }

    public static float AngleToPoint2D(this Transform t, Vector3 targetPos)
    {
        Vector3 relative = targetPos - t.position;

        float angleFromLeft = Vector3.Angle(Vector3.left, relative);

        float angle;

        if (angleFromLeft < 90)
        {
            angle = Vector3.Angle(Vector3.up, relative);
        }
        else
        {
            angle = Vector3.Angle(Vector3.up, relative) * -1;
        }

        return angle;
    }

    public static void Reset(this Transform t)
    {
        t.localScale = Vector3.one;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
    }

    public static Transform Clear(this Transform transform)
    {
        if (transform.childCount == 0)
            return transform;

        // The search includes the parent itself, hence the check. DestroyImmediate removes a
        // child's subtree at once, so a nested child met later is already null and is skipped.
        Transform[] childtransform = transform.GetComponentsInChildren<Transform>();
        foreach (var child in childtransform)
        {
            if (child != transform && child != null)
                GameObject.DestroyImmediate(child.gameObject);
        }
        return transform;
    }
}
