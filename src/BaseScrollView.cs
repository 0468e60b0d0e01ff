/*
 * Runs a looping horizontal carousel of UI panels, moved by swipes or by calls to MoveLeft and
 * MoveRight. OnEnable caches the panel count and sets each panel's starting scale or rotation for
 * the chosen ScrollType. On each idle frame, Update lays the panels out a fixed gap apart around
 * the current one and scales them while the pointer is dragged. A swipe past minDistance, or a
 * button call, changes the shared index and starts a coroutine. That coroutine slides the parent
 * one gap, animates scale or rotation, then snaps the parent back to rest without moving the
 * panels. The isMoving flag blocks layout, dragging and new moves until the slide ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    public class BaseScrollView : MonoBehaviour
    {
        /// <summary>
        /// Carousel entries in index order; currentRoomCounter indexes into this array, and its
        /// length becomes panelLength in SetPanels.
        /// </summary>
        public ScrollableItem[] panels;
        public float animationTime = 0.4f;
        /// <summary>
        /// Spacing between neighbouring panels, used as a world-space x offset for layout and
        /// slides and as an anchored-position offset when panels wrap.
        /// </summary>
        public float panelGap;
        public GameObject scrollParent;
        public ScrollType scrollType;
        public AnimationCurve motionCurve;
        public AnimationCurve mainScaleCurve;
        public AnimationCurve scaleCurve;
        public ScrollRect scrollRect;
        /// <summary>
        /// Horizontal pointer travel, in pixels, that a release must exceed to count as a swipe.
        /// </summary>
        public float minDistance;
        /// <summary>
        /// Holder the panels are parked under while scrollParent is snapped back, so they keep
        /// their place on screen.
        /// </summary>
        public GameObject tempParent;
        public RectTransform center;

        /// <summary>
        /// Static, so every BaseScrollView shares one index; MoveLeft and MoveRight keep it within
        /// 0 to panelLength - 1 by wrapping.
        /// </summary>
        public static int currentRoomCounter;
        
        float[] individualDistance;
        float startXPosition;
        bool isMoving;
        /// <summary>
        /// Direction of the last started slide, kept so OnEnable can resume it.
        /// </summary>
        int slideDirection;

        Vector3 defaultRotation;
        /// <summary>
        /// Rest position of scrollParent; each slide targets one gap from here, and
        /// SetParentPosition returns the parent to it.
        /// </summary>
        Vector3 scrollParentDefaultPosition;

        Vector3[] panelObjectsScale;
        Vector3[] panelObjectsTargetScale;
        int panelLength;
        
        /// <summary>
        /// Size of panels that are not current, reached by the neighbours when idle and by all
        /// other panels at the end of a scale slide.
        /// </summary>
        float minScale = 0.65f;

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
            // OnEnable runs before Start, so SetPanels has already set panelLength when this array
            // is sized.
            individualDistance = new float[panelLength];
        }

        void Update()
        {
            // While a move animates, no layout, drag scaling or swipe is processed; only a press
            // is recorded.
            if (isMoving == false)
            {
                ChangePanelsPositions();
                CheckForSwipe();
            }
            else if (Input.GetMouseButtonDown(0))
            {
                // A press made during a slide still starts the next swipe.
                startXPosition = Input.mousePosition.x;
            }
        }

        public void MoveLeft()
        {
            if (isMoving == false)
            {
                // Moving left advances to the next panel, wrapping from the last one back to 0;
                // direction -1 slides the parent to the left.
                currentRoomCounter++;
                if (currentRoomCounter == panelLength)
                {
                    currentRoomCounter = 0;
                }
                // StartCoroutine runs MoveAnimation up to its first yield at once, so isMoving is
                // already true when this returns and a second call in the same frame is ignored.
                StartCoroutine(MoveAnimation(animationTime,-1));
            }
        }
        public void MoveRight()
        {
            if(isMoving == false)
            {
                // Moving right steps back to the previous panel, wrapping from 0 to the last one.
                currentRoomCounter--;
                if(currentRoomCounter == -1)
                {
                    currentRoomCounter = panelLength - 1;
                }
                StartCoroutine(MoveAnimation(animationTime,1));
            }
        }

        void DragScrollParent()
        {
            if (Input.GetMouseButton(0))
            {
                // Drag scale falls by a quarter per screen width of travel: on a 1000-pixel screen
                // a 400-pixel drag gives 1 - 0.4/4 = 0.9, and from 1.4 screen widths on it stays
                // at minScale.
                float process = 1 - Mathf.Abs(startXPosition - Input.mousePosition.x) / Screen.width / 4;
                process = Mathf.Clamp(process, minScale, 1);
                
                // Dragging left grows the next panel and dragging right grows the previous one,
                // through scaleCurve at 1 - process; at either end of the array no neighbour is
                // scaled.
                if (startXPosition - Input.mousePosition.x > 0 && currentRoomCounter + 1 < panelLength)
                {
                        panels[currentRoomCounter + 1].transform.localScale = Vector3.one * scaleCurve.Evaluate(1-process);
                    
                    
                }
                else if(startXPosition - Input.mousePosition.x < 0 && currentRoomCounter - 1 >= 0)
                {
                    panels[currentRoomCounter - 1].transform.localScale = Vector3.one * scaleCurve.Evaluate(1-process);
                }
                panels[currentRoomCounter].transform.localScale = Vector3.one * process;
            }
            else
            {
                // Released: the current panel eases back to full size, and both neighbours,
                // wrapping at the ends, ease to minScale at twice that rate; unscaled time keeps
                // this running when timeScale is 0.
                panels[currentRoomCounter].transform.localScale = Vector3.Lerp(panels[currentRoomCounter].transform.localScale, Vector3.one, Time.unscaledDeltaTime * 5);

                if(currentRoomCounter - 1 >= 0)
                    panels[currentRoomCounter-1].transform.localScale = Vector3.Lerp(panels[currentRoomCounter-1].transform.localScale, Vector3.one * minScale, Time.unscaledDeltaTime * 10);
                else
                    panels[panelLength - 1].transform.localScale = Vector3.Lerp(panels[panelLength - 1].transform.localScale, Vector3.one * minScale, Time.unscaledDeltaTime * 10);


                
                if(currentRoomCounter + 1 < panelLength)
                    panels[currentRoomCounter+1].transform.localScale = Vector3.Lerp(panels[currentRoomCounter+1].transform.localScale, Vector3.one * minScale, Time.unscaledDeltaTime * 10);
                else
                    panels[0].transform.localScale = Vector3.Lerp(panels[0].transform.localScale, Vector3.one * minScale, Time.unscaledDeltaTime * 10);
            }
        }

        void CheckForSwipe()
        {
            if (Input.GetMouseButtonDown(0))
            {
                startXPosition = Input.mousePosition.x;
            }
            
            DragScrollParent();
            

            
            if (Input.GetMouseButtonUp(0))
            {
                // The release must pass minDistance strictly: with minDistance 50 and a press at x
                // 300, releasing at 360 calls MoveRight, while releasing at 350 does nothing.
                if(Input.mousePosition.x - minDistance > startXPosition)
                {
                    MoveRight();
                }else if(Input.mousePosition.x + minDistance < startXPosition)
                {
                    MoveLeft();
                }

                
            }
        }

        void SetPanels()
        {
            // Cached count used by every loop, by the wrapping in MoveLeft and MoveRight, and by
            // the wrap distance in ChangePanelsPositions.
            panelLength = panels.Length;
            for (int i = 0; i < panelLength; i++)
            {
                if(scrollType == ScrollType.scaleScroll)
                {
                    SetPanelScale(i);
                }
                if(scrollType == ScrollType.curlyScroll)
                {
                    SetPanelDefaultRotation(i);
                }
                
                if(scrollType == ScrollType.dota)
                {
                    DotaDataSet();
                }
                
            }

            // Rest position for later slides; both scale arrays are filled afresh by each
            // MoveAnimation.
            scrollParentDefaultPosition = scrollParent.transform.position;
            panelObjectsScale = new Vector3[panelLength];
            panelObjectsTargetScale = new Vector3[panelLength];
        }

        void ChangePanelsPositions()
        {
            // Each panel is placed panelGap world units per index step from the current panel:
            // with gap 200 and current panel 1, panel 3 sits 400 to its right, and the current
            // panel keeps its own position.
            for (int i = 0; i < panelLength; i++)
            {
                      //This part is changing objects positions
                panels[i].transform.position = panels[currentRoomCounter].transform.position + panelGap * (i - currentRoomCounter) * Vector3.right;
                RectTransform itemRectTransform = panels[i].GetComponent<RectTransform>();

                // Positive when the panel is left of the center marker, negative when it is right
                // of it.
                individualDistance[i] = center.position.x - itemRectTransform.position.x;


                // A panel three or more gaps right of center is moved left by one full cycle (gap
                // times count) in anchored units, and one as far left is moved right; with 5
                // panels and gap 200, a panel at distance -600 shifts by -1000.
                if (individualDistance[i] <= -3 * panelGap)
                {
                    float x = itemRectTransform.anchoredPosition.x;
                    float y = itemRectTransform.anchoredPosition.y;
                    Vector2 set = Utility.GetAndSetVector2(x - panelGap*panelLength, y);
                    panels[i].GetComponent<RectTransform>().anchoredPosition = set;
                }

                else if (individualDistance[i] >= 3 * panelGap)
                {
                    float x = itemRectTransform.anchoredPosition.x;
                    float y = itemRectTransform.anchoredPosition.y;
                    Vector2 set = Utility.GetAndSetVector2(x + panelGap*panelLength, y);
                    panels[i].GetComponent<RectTransform>().anchoredPosition = set;
                }
            }
        }

        void SetPanelScale(int index)
        {
            // Starting layout: panel 0 is the full-size current panel and all others start at
            // minScale.
            if(index == 0)
            {
                panels[index].transform.localScale = Vector3.one;
            }
            else
            {
                panels[index].transform.localScale = Vector3.one * minScale;
            }
        }

        void SetPanelDefaultRotation(int index)
        {
            // Also stores the per-step tilt that MoveAnimation multiplies by each panel's offset
            // from the current one; panel 2 starts at (64, 30, 0).
            defaultRotation = new Vector3(32, 15, 0);
            if(index == 0)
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
        
            for (int i = 0; i < panelLength; i++)
            {
                // Each step from panel 0 shrinks by 0.1, with a floor at half size: panel 3 gets
                // 0.7, and panel 6 and later get 0.5.
                float value = i * 0.1f;
                value = Mathf.Clamp(value, 0, 0.5f);
                panels[i].transform.localScale = Vector3.one * (1 -value);   
                
            }
        }

        void SetParentPosition()
        {
            for(int i=0; i < panelLength; i++)
            {
                // SetParent keeps world positions by default, so parking the panels here lets the
                // parent jump back one gap while they stay where the slide left them.
                panels[i].transform.SetParent(tempParent.transform);
            }

            scrollParent.transform.position = scrollParentDefaultPosition;

            for (int i = 0; i < panelLength; i++)
            {
                panels[i].transform.SetParent(scrollParent.transform);
                
            }
            // Gives control back to the ScrollRect that MoveAnimation disabled.
            scrollRect.enabled = true;
        }

        IEnumerator MoveAnimation(float time,int moveDirection)
        {
            // Start and end scales for the scale slide: the current panel goes to full size and
            // every other panel to minScale.
            for (int i = 0; i < panelLength; i++)
            {
                panelObjectsScale[i] = panels[i].transform.localScale;
                if(i == currentRoomCounter)
                {
                    panelObjectsTargetScale[i] = Vector3.one;
                }
                else
                {

                    panelObjectsTargetScale[i] = Vector3.one * minScale;
                }
            }

            isMoving = true;
            // Saved with isMoving so that a slide cut short by disabling can resume in OnEnable;
            // the ScrollRect is turned off so it does not move content during the slide.
            slideDirection = moveDirection;
            scrollRect.enabled = false;
            
            // Starts from the parent's present position, so a resumed slide continues from where
            // it stopped toward the same target.
            Vector3 startPos = scrollParent.transform.position;
            Vector3 targetPos = scrollParentDefaultPosition + (Vector3.right * panelGap * moveDirection);
            
            float t = 0.0f;
            // t advances by unscaled frame time over the duration: with 0.4 s at 60 frames per
            // second it gains about 0.042 per frame and ends after about 24 frames.
            float rate = 1.0f / time;

            while (t < 1.0f)
            {
                t += Time.unscaledDeltaTime*rate;
                scrollParent.transform.position = Vector3.Lerp(startPos, targetPos, motionCurve.Evaluate(t));
                if (scrollType == ScrollType.scaleScroll)
                {
                    for(int i = 0; i < panelLength; i++)
                    {
                        panels[i].transform.localScale = Vector3.Lerp(panelObjectsScale[i],panelObjectsTargetScale[i],t);
                    }
                }

                if(scrollType == ScrollType.curlyScroll)
                {
                    for (int i = 0; i < panelLength; i++)
                    {
                        // Each panel turns from its tilt before the index change to its tilt after
                        // it; after MoveLeft to index 2, panel 3 goes from defaultRotation × 2 to
                        // × 1.
                        panels[i].transform.eulerAngles = Vector3.Lerp(defaultRotation*(i + (moveDirection * -1) - currentRoomCounter), defaultRotation * (i  - currentRoomCounter), t);
                    }

                }

                if(scrollType == ScrollType.dota)
                {
                    for (int i = 0; i < panelLength; i++)
                    {
                        // Scale is 1 minus 0.1 per step from the current panel, going from the old
                        // index offset to the new one, with no 0.5 floor: six steps away gives
                        // 0.4.
                        panels[i].transform.localScale = Vector3.Lerp(Vector3.one * (1 - Mathf.Abs(i + (moveDirection * -1) - currentRoomCounter) * 0.1f), Vector3.one * (1 - Mathf.Abs(i - currentRoomCounter) * 0.1f), mainScaleCurve.Evaluate(t));
                       
                    }
                }
                yield return null;
            }

            // Cleared before SetParentPosition so that Update resumes layout and swipes on the
            // next frame, from the snapped-back parent.
            isMoving = false;
            SetParentPosition();
        }

       
    }
}
