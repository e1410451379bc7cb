/*
 * Polls touch input and turns one finger inside inputArea into a virtual-stick drag, reporting
 * position, offset from the center and one of eight directions through onBegin, onMove and onEnd.
 * Init or OnResize sets the area where a drag may start, and OnRePotiion sets the control rect and
 * center that offsets and directions are measured against; both should be set before OnUpdate
 * runs. Cache keeps the drag state and the tracked finger between frames.
 */
using System;
using UnityEngine;

public class Joystick_N
{
    /// <summary>
    /// onInit receives the position of each new press seen while no drag is running, before the
    /// area test decides whether that press starts a drag.
    /// </summary>
    public Action<Vector2> onInit;

    public Action<Result> onBegin;

    public Action<Result> onMove;

    public Action<Result> onEnd;

    /// <summary>
    /// This one instance is filled in and passed to every callback, so a listener that keeps the
    /// reference sees later changes to it.
    /// </summary>
    public Joystick_N.Result result = new Joystick_N.Result();

    public Joystick_N.Option options = new Joystick_N.Option();

    public Joystick_N.Cache caches = new Joystick_N.Cache();

    public void Init(Rect inputArea)
    {
        this.caches.inputArea = inputArea;
    }

    public void Clear()
    {
        this.onBegin = null;
        this.onMove = null;
        this.onEnd = null;
        this.result = null;
    }

    public void OnUpdate()
    {
        this.OnTouchEvent();
    }

    public void OnRePotiion(Rect controlRect, Vector2 centerPosition)
    {
        this.caches.controlRect = controlRect;
        this.caches.centerPosition = centerPosition;
    }

    public void OnResize(Rect inputArea)
    {
        this.caches.inputArea = inputArea;
    }

    public void ResetData()
    {
        this.result.Reset();
    }

    /// <summary>
    /// Mouse counterpart of the touch handling, with button 0 standing in for finger 0: a held
    /// button continues the drag, and a release ends it.
    /// </summary>
    private void OnMouseEvent()
    {
        if (Input.GetMouseButton(0))
        {
            if (this.caches.isDragStart)
            {
                if (this.options.isAvailable)
                {
                    this.result.inputPosition = Input.mousePosition;
                    this.result.deltaPosition = this.GetDeltaPosition();
                    this.result.direction = this.GetCurrDirection();
                }
                else
                {
                    this.result.Reset();
                }

                if (this.options.isAvailable && this.onMove != null)
                {
                    this.onMove.Invoke(this.result);
                }

            }
            else
            {
                if (this.onInit != null)
                {
                    this.onInit.Invoke(Input.mousePosition);
                }

                if (this.IsContain(Input.mousePosition))
                {
                    if (this.options.isAvailable)
                    {
                        this.caches.isDragStart = true;
                        this.caches.fingerID = 0;
                        this.result.inputPosition = Input.mousePosition;
                        this.result.deltaPosition = this.GetDeltaPosition();
                        this.result.direction = this.GetCurrDirection();
                    }
                    else
                    {
                        this.result.Reset();
                    }

                    if (this.options.isAvailable && this.onBegin != null)
                    {
                        this.onBegin.Invoke(this.result);
                    }

                }
            }
        }

        // A release ends the drag even while options.isAvailable is false, and onEnd receives the
        // last Result.
        if (Input.GetMouseButtonUp(0) && this.caches.isDragStart)
        {
            this.caches.isDragStart = false;
            if (this.onEnd != null)
            {
                this.onEnd.Invoke(this.result);
            }

        }
    }

    /// <summary>
    /// Only one touch is handled per frame. Once a touch has been consumed the loop returns, and a
    /// second Began while a drag is already running is skipped.
    /// </summary>
    private void OnTouchEvent()
    {
        bool touchHandled = false;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (touchHandled)
            {
                return;
            }

            Touch touch = Input.GetTouch(i);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    {
                        if (this.caches.isDragStart)
                        {
                            break;
                        }

                        if (this.onInit != null)
                        {
                            this.onInit.Invoke(touch.position);
                        }

                        if (this.IsContain(touch.position))
                        {
                            touchHandled = true;
                            // With options.isAvailable false, the touch is still consumed, but no
                            // drag starts, Result is zeroed and onBegin is not called.
                            if (this.options.isAvailable)
                            {
                                this.caches.isDragStart = true;
                                this.caches.fingerID = touch.fingerId;
                                this.result.inputPosition = touch.position;
                                this.result.deltaPosition = this.GetDeltaPosition();
                                this.result.direction = this.GetCurrDirection();
                            }
                            else
                            {
                                this.result.Reset();
                            }

                            if (this.options.isAvailable && this.onBegin != null)
                            {
                                this.onBegin.Invoke(this.result);
                            }

                        }

                        break;
                    }
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    {
                        // Only the finger recorded at Began moves the stick, and Stationary counts
                        // as a move, so onMove fires every frame while that finger is held down.
                        if (touch.fingerId == this.caches.fingerID && this.caches.isDragStart)
                        {
                            touchHandled = true;
                            if (this.options.isAvailable)
                            {
                                this.result.inputPosition = touch.position;
                                this.result.deltaPosition = this.GetDeltaPosition();
                                this.result.direction = this.GetCurrDirection();
                            }
                            else
                            {
                                this.result.Reset();
                            }

                            if (this.options.isAvailable && this.onMove != null)
                            {
                                this.onMove.Invoke(this.result);
                            }

                        }

                        break;
                    }
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    {
                        if (touch.fingerId == this.caches.fingerID && this.caches.isDragStart)
                        {
                            // Cache.Reset also zeroes centerPosition, so OnRePotiion must run
                            // again before the next drag if offsets and directions are to be
                            // measured from the intended center.
                            this.caches.Reset();
                            touchHandled = true;
                            if (this.onEnd != null)
                            {
                                this.onEnd.Invoke(this.result);
                            }

                        }

                        break;
                    }
            }
        }
    }

    private Vector2 GetDeltaPosition()
    {
        // The offset is the input clamped to controlRect, minus the center: with controlRect
        // (0,0,200,200), center (100,100) and a touch at (250,120), the clamp gives (200,120) and
        // the offset is (100,20).
        Vector2 inputPosition = (this.result == null) ? Vector2.zero : this.result.inputPosition;
        Vector2 confinedPosition = this.ConfineController(inputPosition);
        return confinedPosition - this.caches.centerPosition;
    }

    private StickDirections GetCurrDirection()
    {
        // Inputs closer to the center than 5% of the control width report None. Beyond that, the
        // circle splits into eight 45-degree sectors, with Right centred on 0, so an angle of 30
        // gives Right_Up and 350 gives Right. Unlike deltaPosition, the direction uses the
        // unclamped input.
        float angle = this.Vector2Angle(this.caches.centerPosition, this.result.inputPosition);
        float distance = Vector2.Distance(this.caches.centerPosition, this.result.inputPosition);
        if (distance > this.caches.controlRect.width * 0.05f)
        {
            if (angle > 337.5f || angle < 22.5f)
            {
                return StickDirections.Right;
            }

            if (angle >= 22.5f && angle < 67.5f)
            {
                return StickDirections.Right_Up;
            }

            if (angle >= 67.5f && angle < 112.5f)
            {
                return StickDirections.Up;
            }

            if (angle >= 112.5f && angle < 157.5f)
            {
                return StickDirections.Left_Up;
            }

            if (angle >= 157.5f && angle < 202.5f)
            {
                return StickDirections.Left;
            }

            if (angle >= 202.5f && angle < 247.5f)
            {
                return StickDirections.Left_Down;
            }

            if (angle >= 247.5f && angle < 292.5f)
            {
                return StickDirections.Down;
            }

            if (angle >= 292.5f && angle < 337.5f)
            {
                return StickDirections.Right_Down;
            }

        }

        return StickDirections.None;
    }

    /// <summary>
    /// Vector2.Angle returns only 0 to 180, so the sign of the cross product's z selects the lower
    /// half. Angles therefore run counterclockwise from +x through 360: a point straight below the
    /// center gives Angle 90, cross z 1, and a result of 270.
    /// </summary>
    private float Vector2Angle(Vector2 pos1, Vector2 pos2)
    {
        Vector2 rhs = pos2 - pos1;
        Vector2 lhs = new Vector2(1f, 0f);
        float angle = Vector2.Angle(rhs, lhs);
        if (Vector3.Cross(rhs, lhs).z > 0f)
        {
            angle = 360f - angle;
        }

        return angle;
    }

    private bool IsContain(Vector2 inputPos)
    {
        // inputArea is tested in the screen-pixel coordinates that Input reports, with the origin
        // at the bottom left.
        return this.caches.inputArea.Contains(inputPos);
    }

    private Vector2 ConfineController(Vector2 inputPos)
    {
        // Clamps x and y separately into controlRect, so a point outside the rect lands on the
        // nearest edge or corner.
        Vector2 maxCorner = new Vector2(this.caches.controlRect.x + this.caches.controlRect.width, this.caches.controlRect.y + this.caches.controlRect.height);

        if (this.caches.controlRect.x > inputPos.x)
        {
            inputPos.x = this.caches.controlRect.x;
        }
        else if (maxCorner.x < inputPos.x)
        {
            inputPos.x = maxCorner.x;
        }

        if (this.caches.controlRect.y > inputPos.y)
        {
            inputPos.y = this.caches.controlRect.y;
        }
        else if (maxCorner.y < inputPos.y)
        {
            inputPos.y = maxCorner.y;
        }

        return inputPos;
    }

    /// <summary>
    /// Positions are in screen pixels, and direction is None whenever the input lies inside the
    /// dead zone that GetCurrDirection applies.
    /// </summary>
    public class Result
    {
        public Vector2 inputPosition;

        public Vector2 deltaPosition;

        public Vector2 referPosition;

        public StickDirections direction;

        public void Reset()
        {
            this.inputPosition = Vector2.zero;
            this.deltaPosition = Vector2.zero;
            this.referPosition = Vector2.zero;
            this.direction = StickDirections.None;
        }
    }

    public class Cache
    {
        /// <summary>
        /// A value of -1 marks no tracked finger; the mouse path records 0 instead.
        /// </summary>
        public int fingerID = -1;

        public bool isDragStart;

        public Rect controlRect;

        public Rect inputArea;

        public Vector2 centerPosition = Vector2.zero;

        public void Reset()
        {
            this.fingerID = -1;
            this.isDragStart = false;
            this.centerPosition = Vector2.zero;
        }
    }

    public class Option
    {
        public bool isAvailable = true;

        public float sensitivity = 1f;
    }
}
