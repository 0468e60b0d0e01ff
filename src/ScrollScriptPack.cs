/*
 * Runs a looping horizontal carousel of panels. Each idle frame positions the panels a gap apart
 * around a shared current index and watches for a swipe. A swipe or a button call steps the index
 * with wrap-around and starts a coroutine that slides the parent one gap. When the slide ends, the
 * panels are parked on a spare parent while the parent returns to rest, so the shift stays in the
 * panels' own positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    public class ScrollScriptPack : MonoBehaviour
    {

        public ScrollableItem[] panels;

        public float animationTime = 0.4f;
        public float panelGap;

        public GameObject scrollParent;
        public ScrollType scrollType;

        public AnimationCurve motionCurve;
        public AnimationCurve mainScaleCurve;
        public AnimationCurve scaleCurve;

        public ScrollRect scrollRect;

        public float minDistance;

        public GameObject tempParent;
        public RectTransform center;
        /// <summary>
        /// Static, so every instance of this class shares one index, and it keeps its value while
        /// the carousel is hidden; it starts at 0.
        /// </summary>
        public static int currentRoomCounter = 0;

        /// <summary>
        /// Offset of each panel from center along x, refreshed every idle frame; the array is sized
        /// once in Start.
        /// </summary>
        private float[] individualDistance;
        private float startX;
        private bool isMoving;
        /// <summary>
        /// Direction of the running slide, +1 or -1, kept so OnEnable can resume the slide.
        /// </summary>
        private int slideDirection;

        private Vector3 defaultRotation;
        /// <summary>
        /// Rest position of the scroll parent; every slide target is one gap from this point.
        /// </summary>
        private Vector3 scrollParentDefault;
        private Vector3[] panelObjectsScale;
        private Vector3[] panelObjectsTargetScale;
        private int panelLength;
        private float minScale = 0.55f;
        private float maxScale = 1.1f;



        void OnEnable()
        {
            // A slide cut short when the carousel was hidden goes on from where it stopped, so
            // its rest position is not taken from the moved parent.
            if (isMoving)
            {
                StartCoroutine(MoveAnimation(animationTime, slideDirection));
            }
            else
            {
                SetPanels();
            }
        }

        void Start()
        {

            // OnEnable runs before the first Start, so panelLength is already set by SetPanels
            // when this array is sized.
            individualDistance = new float[panelLength];

        }

        // Update is called once per frame
        void Update()
        {
            // Input and layout are frozen while a slide is in progress; only a press is recorded.
            if (!isMoving)
            {
                ChangePanelss();
                CheckForSwipe();
            }
            else if (Input.GetMouseButtonDown(0))
            {
                // A press made during a slide still starts the next swipe.
                startX = Input.mousePosition.x;
            }

        }

        public void MoveLeft()
        {
            if (!isMoving)
            {
                // Moving left shows the next panel: the index steps up while the parent slides by
                // -1 gap, and with 4 panels index 3 wraps to 0. This slide never reads the index,
                // so wrapping after starting it is harmless.
                currentRoomCounter += 1;
                StartCoroutine(MoveAnimation(animationTime, -1));
                if (currentRoomCounter == panelLength)
                {
                    currentRoomCounter = 0;
                }
            }
        }

        public void MoveRight()
        {
            if (!isMoving)
            {
                currentRoomCounter -= 1;
                // From index 0 the counter wraps to the last panel, 3 with 4 panels, while the
                // parent slides by +1 gap.
                StartCoroutine(MoveAnimation(animationTime, 1));
                if (currentRoomCounter == -1)
                {
                    currentRoomCounter = panelLength - 1;
                }
            }

        }

        void DragScrollParent()
        {

        }

        void CheckForSwipe()
        {
            if (Input.GetMouseButtonDown(0))
            {
                startX = Input.mousePosition.x;
            }

            DragScrollParent();
            if (Input.GetMouseButtonUp(0))
            {
                // A release more than minDistance right of the press moves right, and one more
                // than minDistance left moves left. With minDistance 50 and a press at 200, a
                // release at 140 moves left and a release at 220 does nothing.
                if (Input.mousePosition.x - minDistance > startX)
                {
                    MoveRight();
                }
                else if (Input.mousePosition.x + minDistance < startX)
                {
                    MoveLeft();
                }
            }
        }




        void SetPanels()
        {
            // The panel count is re-read on each enable that has no slide to finish.
            panelLength = panels.Length;
            for (int i = 0; i < panelLength; i++)
            {
                if (scrollType == ScrollType.scaling)
                {
                    SetPanelScale(i);
                }

                if (scrollType == ScrollType.curlyScroll)
                {
                    SetPanelDefaultRotation(i);
                }
                if (scrollType == ScrollType.dota)
                {
                    DotaDataSet();
                }
            }

            scrollParentDefault = scrollParent.transform.localPosition;

            panelObjectsScale = new Vector3[panelLength];
            panelObjectsTargetScale = new Vector3[panelLength];
        }

        void ChangePanelss()
        {
            for (int i = 0; i < panelLength; i++)
            {

                // Each panel sits panelGap times its index difference from the current panel, so
                // the current panel stays put and the others line up around it.
                panels[i].transform.localPosition = panels[currentRoomCounter].transform.localPosition + panelGap * (i - currentRoomCounter) * Vector3.right;

                var itemRectTransform = panels[i].GetComponent<RectTransform>();

                individualDistance[i] = center.localPosition.x - itemRectTransform.localPosition.x;
                // A panel three gaps or more from center is moved the whole strip width to the
                // other side, so the strip loops. Example: gap 300, 5 panels, center and current
                // panel at x 0. Panel 4 at 1200 moves to -300, and panel 3 at 900 moves to -600.
                if (individualDistance[i] <= -3 * panelGap)
                {
                    float x = (itemRectTransform.anchoredPosition.x);
                    float y = (itemRectTransform.anchoredPosition.y);
                    Vector2 pos = Utility.GetAndSetVector2(x - (panelGap * panelLength), y);
                    panels[i].GetComponent<RectTransform>().anchoredPosition = pos;
                }
                else
                    if (individualDistance[i] >= 3 * panelGap)
                {
                    float x = (itemRectTransform.anchoredPosition.x);
                    float y = (itemRectTransform.anchoredPosition.y);
                    Vector2 pos = Utility.GetAndSetVector2(x + (panelGap * panelLength), y);
                    panels[i].GetComponent<RectTransform>().anchoredPosition = pos;
                }
            }
        }

        void SetPanelScale(int index)
        {

        }

        void SetPanelDefaultRotation(int index)
        {
            // Index n is tilted by n times (32, 15, 0) degrees, so panel 2 gets (64, 30, 0); panel
            // 0 stays flat.
            defaultRotation = new Vector3(32, 15, 0);
            if (index == 0)
            {
                panels[index].transform.eulerAngles = Vector3.zero;
            }
            else
            {
                panels[index].transform.eulerAngles = defaultRotation * index;
            }
        }

        void DotaDataSet()
        {

        }

        void SetParent()
        {
            for (int i = 0; i < panelLength; i++)
            {
                // SetParent keeps world positions by default. Parking the panels, moving the
                // parent back to rest and re-parenting therefore leaves them where the slide put
                // them, and the next idle layout rebuilds around the new current panel.
                panels[i].transform.SetParent(tempParent.transform);
            }

            scrollParent.transform.localPosition = scrollParentDefault;

            for (int i = 0; i < panelLength; i++)
            {
                panels[i].transform.SetParent(scrollParent.transform);
            }

            scrollRect.enabled = true;
        }

        IEnumerator MoveAnimation(float time, int moveDirection)
        {
            isMoving = true;
            slideDirection = moveDirection;
            // The ScrollRect is off during the slide so it does not drive the parent as well;
            // SetParent turns it back on.
            scrollRect.enabled = false;

            Vector3 startPos = scrollParent.transform.localPosition;
            // Measured from rest rather than from the start position, so a resumed slide still
            // ends at the same place.
            Vector3 targetPos = scrollParentDefault + (Vector3.right * panelGap * moveDirection);

            float i = 0;
            // Progress uses unscaled time; with time 0.4 the rate is 2.5 per second, so the slide
            // takes about 0.4 seconds even when game time is paused.
            float rate = 1 / time;

            while (i < 1)
            {

                i += Time.unscaledDeltaTime * rate;

                scrollParent.transform.localPosition = Vector3.Lerp(startPos, targetPos, motionCurve.Evaluate(i));

                yield return null;

            }

            // Clearing isMoving and re-parenting happen in the same frame, so the following Update
            // lays out from the settled positions.
            isMoving = false;
            SetParent();
        }
    }
}
