using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// Turns the first touch, or the left mouse button in the editor, into begin/move/end events in
/// UI-camera world space. Presses that start over UI raise nothing.
/// </summary>
public class TouchHandler : MonoBehaviour
{
    public static TouchHandler Instance;

    public DCAction<Vector2> OnTouchBegin; // 터치 시작 이벤트
    public DCAction<Vector2> OnTouchMove; // 터치 이동 이벤트
    public DCAction<Vector2> OnTouchEnd; // 터치 종료 이벤트

    private bool touchStart;

    private new Camera camera;

    private void Awake()
    {
        Instance = this;

        camera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
    }

    private void OnEnable()
    {
        // Clears a gesture cut off by disabling, so move and end events never fire without a
        // matching begin.
        touchStart = false;
    }

    private void Update()
    {
        // PC 에디터
        if (Application.isEditor)
        {
            // 터치, 터치 시작
            if (Input.GetMouseButtonDown(0) && !touchStart)
            {
                // 버튼, 조이스틱 등 UI에서 터치가 발생했다면 모두 무시함
                PointerEventData eventData = new PointerEventData(EventSystem.current)
                {
                    position = Input.mousePosition
                };

                // UI인식
                List<RaycastResult> results = new List<RaycastResult>();

                EventSystem.current.RaycastAll(eventData, results);

                // Any hit from the event system's raycasters blocks the whole gesture until the
                // next press.
                if (results.Count == 0)
                {
                    // 터치 상태 TRUE
                    touchStart = true;

                    // 터치시작 이벤트 실행
                    OnTouchBegin.doAction((Vector2)camera.ScreenToWorldPoint(Input.mousePosition));
                }
            }
            // 터치, 터치 진행중
            else if (Input.GetMouseButton(0) && touchStart)
            {
                // 터치진행 이벤트 실행
                OnTouchMove.doAction((Vector2)camera.ScreenToWorldPoint(Input.mousePosition));
            }
            // 터치, 터치 끝
            else if (Input.GetMouseButtonUp(0) && touchStart)
            {
                // 터치상태 FALSE
                touchStart = false;

                // 터치 이벤트 끝
                OnTouchEnd.doAction((Vector2)camera.ScreenToWorldPoint(Input.mousePosition));
            }
        }
        // 모바일
        else
        {
            // 터치 발생
            if (Input.touchCount > 0)
            {
                // 터치 시작
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    // 버튼, 조이스틱 등 UI에서 터치가 발생했다면 모두 무시함
                    if (!EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId))
                    {
                        // 터치상태 TRUE
                        touchStart = true;

                        // 터치 시작 이벤트 실행
                        OnTouchBegin.doAction((Vector2)camera.ScreenToWorldPoint(Input.touches[0].position));
                    }
                }
                // 터치 , 터치 진행중
                else if (Input.touches[0].phase == TouchPhase.Moved && touchStart)
                {
                    // 터치 이동 이벤트 실행
                    OnTouchMove.doAction((Vector2)camera.ScreenToWorldPoint(Input.touches[0].position));
                }
                // 터치 , 터치 종료
                else if (Input.touches[0].phase == TouchPhase.Ended && touchStart)
                {
                    // 터치상태 FALSE
                    touchStart = false;

                    // 터치 종료 이벤트 실행
                    OnTouchEnd.doAction((Vector2)camera.ScreenToWorldPoint(Input.touches[0].position));
                }
            }
                // 터치 미발생 상태
            else if (touchStart)
            {
                // 터치상태 FALSE
                touchStart = false;

                // 터치 이벤트 끝
                OnTouchEnd.doAction(Vector2.zero);
            }
        }
    }
}
