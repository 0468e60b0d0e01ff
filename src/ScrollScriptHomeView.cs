/*
 * Runs the looping home carousel whose current index names an environment. Like the other
 * carousels, it lays the panels out a gap apart around a shared current index, turns a swipe into
 * a one-gap slide of the parent, and then keeps the slide in the panels' positions. It also tells
 * the header the current environment every idle frame and scales the centred panel and its
 * neighbours while a finger is down. It notifies HomeViewDataManager on each move. During a slide
 * it animates scale or rotation according to the layout mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    public class ScrollScriptHomeView : MonoBehaviour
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
        /// Static, so all instances share one index, and it persists while the carousel is hidden;
        /// it starts at panel 0.
        /// </summary>
        public static int currentRoomCounter = 0;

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
        /// <summary>
        /// Start and target scale of each panel for the running slide, filled when the slide
        /// begins.
        /// </summary>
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
          
            // OnEnable runs before the first Start, so SetPanels has already set panelLength when
            // this array is sized.
            individualDistance = new float[panelLength];

        }

        // Update is called once per frame
        void Update()
        {
            // Header, layout and swipe handling all pause while a slide runs.
            if (!isMoving)
            {
                // The index is cast straight to EnvironmentType, so panel order has to match the
                // enum's order. The value is pushed every idle frame, not only when it changes.
                UIManager.Instance.headerView.DisplayBarOnEnable((EnvironmentType)currentRoomCounter);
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
                 // OnDragEnd runs between the step and the wrap, so at that moment the index can
                 // equal panelLength. The wrap comes before the slide starts because MoveAnimation
                 // reads the index at once to pick each panel's target scale.
                 currentRoomCounter += 1;
                HomeViewDataManager.Instance.OnDragEnd();
                if (currentRoomCounter == panelLength)
                {
                    currentRoomCounter = 0;
                }
                StartCoroutine(MoveAnimation(animationTime, -1));
            }
        }

        public void MoveRight()
        {
            if (!isMoving)
            {
                 // This mirrors MoveLeft: from 0 the index passes through -1, which OnDragEnd can
                 // see, before wrapping to panelLength - 1.
                 currentRoomCounter -= 1;
                HomeViewDataManager.Instance.OnDragEnd();
                if (currentRoomCounter == -1)
                {
                    currentRoomCounter = panelLength - 1;
                }
                StartCoroutine(MoveAnimation(animationTime, 1));
            }

        }

        /// <summary>
        /// While held, shrinks the centred panel as the finger moves and grows the neighbour it
        /// moves toward; when released, eases it back to full size and its neighbours to 0.65.
        /// </summary>
        void DragScrollParent()
        {
            if (Input.GetMouseButton(0))
            {
                // The drag scale falls by a quarter per screen width dragged. On a 1080-pixel
                // screen, a 432-pixel drag gives 1 - 0.1 = 0.9. The clamp stops it at 0.65, which
                // is reached after 1.4 screen widths.
                float distance = (1f - Mathf.Abs(startX - Input.mousePosition.x) / Screen.width / 4f);
                distance = Mathf.Clamp(distance, 0.65f, 1f);

                // A finger moving left grows the next panel and one moving right grows the
                // previous panel, with scaleCurve read between 0 and 0.35. Unlike the release
                // branch, this does not wrap, so nothing grows beyond either end of the array.
                if (startX - Input.mousePosition.x > 0 && currentRoomCounter + 1 < panelLength)
                {
                    panels[currentRoomCounter + 1].transform.localScale = Vector3.one * scaleCurve.Evaluate(1 - distance);
                }
                else if (startX - Input.mousePosition.x < 0 && currentRoomCounter - 1 >= 0)
                {
                    panels[currentRoomCounter - 1].transform.localScale = Vector3.one * scaleCurve.Evaluate(1 - distance);
                }

                // The neighbour the finger moves toward grows on the curve above; the centred
                // panel shrinks at the linear drag scale.
                panels[currentRoomCounter].transform.localScale = Vector3.one * distance;
            }
            else
            {
                // On release, the centred panel closes a fraction of its gap to 1 each frame, five
                // times the frame time. The neighbours move toward 0.65 twice as fast. The
                // neighbour before panel 0 is the last panel, and the one after the last panel is
                // panel 0.
                panels[currentRoomCounter].transform.localScale = Vector3.Lerp(panels[currentRoomCounter].transform.localScale, Vector3.one, Time.unscaledDeltaTime * 5);
                if (currentRoomCounter - 1 >= 0)
                {
                    panels[currentRoomCounter - 1].transform.localScale = Vector3.Lerp(panels[currentRoomCounter - 1].transform.localScale, Vector3.one * 0.65f, Time.unscaledDeltaTime * 10);
                }
                else
                {
                    panels[panelLength - 1].transform.localScale = Vector3.Lerp(panels[panelLength - 1].transform.localScale, Vector3.one * 0.65f, Time.unscaledDeltaTime * 10);

                }

                if (currentRoomCounter + 1 < panelLength)
                {
                    panels[currentRoomCounter + 1].transform.localScale = Vector3.Lerp(panels[currentRoomCounter + 1].transform.localScale, Vector3.one * 0.65f, Time.unscaledDeltaTime * 10);
                }
                else
                {
                    panels[0].transform.localScale = Vector3.Lerp(panels[0].transform.localScale, Vector3.one * 0.65f, Time.unscaledDeltaTime * 10);
                }
            }

        }

        void CheckForSwipe()
        {
            if (Input.GetMouseButtonDown(0))
            {
                startX = Input.mousePosition.x;
            }

            // Because this runs every idle frame, release easing continues until the next slide
            // starts.
            DragScrollParent();
            if (Input.GetMouseButtonUp(0))
            {
                // A release more than minDistance right of the press moves right, and one more
                // than minDistance left moves left. With minDistance 50 and a press at 200, a
                // release at 300 moves right and a release at 230 does nothing.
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
            panelLength = panels.Length;
            for (int i = 0; i < panelLength; i++)
            {
                // In scaling mode panels get a start scale; in rotating mode they get a tilt, and
                // in the remaining mode DotaDataSet sizes them.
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

            // Captured on each enable that has no slide to finish; SetParent snaps the parent back
            // here after every move.
            scrollParentDefault = scrollParent.transform.localPosition;

            panelObjectsScale = new Vector3[panelLength];
            panelObjectsTargetScale = new Vector3[panelLength];
        }

        void ChangePanelss()
        {
            for (int i = 0; i < panelLength; i++)
            {

                // Each panel is placed panelGap times its index difference from the current panel,
                // so the current panel stays put and the others line up on either side.
                panels[i].transform.localPosition = panels[currentRoomCounter].transform.localPosition + panelGap * (i - currentRoomCounter) * Vector3.right;

                var itemRectTransform = panels[i].GetComponent<RectTransform>();

                individualDistance[i] = center.localPosition.x - itemRectTransform.localPosition.x;
                // A panel three gaps or more from center jumps the whole strip width to the other
                // side. Example: gap 300, 5 panels, center and current panel at x 0. Panel 4 at
                // 1200 lands at -300, and panel 3 at 900 lands at -600.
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

            // Sizing goes by array index, not by the current index: panel 0 starts at 1.1 and all
            // others at 0.55.
            if (index == 0)
            {
                panels[index].transform.localScale = Vector3.one * maxScale;
            }
            else
            {
                panels[index].transform.localScale = Vector3.one * minScale;
            }
        }

        void SetPanelDefaultRotation(int index)
        {
            // Index n is tilted by n times (32, 15, 0) degrees, so panel 3 gets (96, 45, 0).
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
            // Scale drops by a tenth of minScale per index, down to half. Panel 2 gets 0.8 × 0.55
            // = 0.44, and panels 5 and above get 0.275.
            for (int i = 0; i < panelLength; i++)
            {
                float val = i * 0.1f;
                val = Mathf.Clamp(val, 0, 0.5f);
                panels[i].transform.localScale = Vector3.one * (1 - val) * minScale;
            }
        }

        void SetParent()
        {
            for (int i = 0; i < panelLength; i++)
            {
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
            // This loop runs before the coroutine's first yield, inside the MoveLeft or MoveRight
            // call, so it sees the already wrapped index. The new current panel aims for 1 and
            // every other panel for 0.65.
            for (int k = 0; k < panelLength; k++)
            {
                panelObjectsScale[k] = panels[k].transform.localScale;

                if (k == currentRoomCounter)
                {
                    panelObjectsTargetScale[k] = Vector3.one;
                }
                else
                {
                    panelObjectsTargetScale[k] = Vector3.one * 0.65f;

                }
            }

            isMoving = true;
            slideDirection = moveDirection;
            // The ScrollRect is off during the slide so it does not drive the parent as well;
            // SetParent turns it back on.
            scrollRect.enabled = false;

            Vector3 startPos = scrollParent.transform.localPosition;
            // The target is measured from rest, so a slide resumed by OnEnable ends at the same
            // place.
            Vector3 targetPos = scrollParentDefault + (Vector3.right * panelGap * moveDirection);

            float i = 0;
            // Progress uses unscaled time; with time 0.4 the rate is 2.5 per second and the slide
            // lasts about 0.4 seconds.
            float rate = 1 / time;

            while (i < 1)
            {

                i += Time.unscaledDeltaTime * rate;

                scrollParent.transform.localPosition = Vector3.Lerp(startPos, targetPos, motionCurve.Evaluate(i));

                if (scrollType == ScrollType.scaling)
                {

                    // Scaling follows raw progress rather than a curve. Vector3.Lerp clamps its
                    // factor, so the last step past 1 lands exactly on the targets.
                    for (int k = 0; k < panelLength; k++)
                        panels[k].transform.localScale = Vector3.Lerp(panelObjectsScale[k], panelObjectsTargetScale[k], i);
                }

                if (scrollType == ScrollType.curlyScroll)
                {
                    for (int j = 0; j < panelLength; j++)
                    {
                        // Each panel turns from its tilt one step back to the tilt for its new
                        // offset. After MoveLeft to index 1, panel 1 goes from (32, 15, 0) to
                        // zero, and panel 0 goes from zero to (-32, -15, 0). defaultRotation is
                        // set only by this mode's setup.
                        panels[j].transform.eulerAngles = Vector3.Lerp((defaultRotation * (j + (moveDirection * -1) - currentRoomCounter)), (defaultRotation * (j - currentRoomCounter)), i);
                    }
                }

                if (scrollType == ScrollType.dota)
                {
                    for (int j = 0; j < panelLength; j++)
                    {
                        float dist = j * 0.1f;
                        dist = Mathf.Clamp(dist, 0, 0.5f);
                        // Scale drops 0.1 per place away from the current panel, eased by
                        // mainScaleCurve. After MoveLeft to index 2, panel 2 grows from 0.9 to 1
                        // and panel 1 shrinks from 1 to 0.9.
                        panels[j].transform.localScale = Vector3.Lerp(Vector3.one * (1 - Mathf.Abs(j + (moveDirection * -1) - currentRoomCounter) * 0.1f), Vector3.one * (1 - Mathf.Abs(j - currentRoomCounter) * 0.1f), mainScaleCurve.Evaluate(i));
                    }
                }

                yield return null;

            }

            isMoving = false;
            // SetParent keeps world positions by default. Parking the panels, resetting the parent
            // and re-parenting therefore leaves them where the slide ended, and the next idle
            // layout rebuilds around the new current panel.
            SetParent();
        }
    }
}
