/*
 * A custom vertical scrollbar that splits its track into zones, one for each segment of each page,
 * snaps the thumb to zone tops and raises Scrolled with a page number and a pixel offset. The host
 * sets PageHeight, Pages and ViewHeight; each setter runs ReCalc, which sizes the thumb and
 * rebuilds the zone list through SetMouseZones. That zone list stays null until a setter has run,
 * so wheel, key, paging and SetToPage calls need one setter call first. Input comes from the arrow
 * buttons, with tmrRoll repeating while they are held; from OnMouseWheel; from dragging the thumb,
 * with mouse capture handed to the track; and from clicks on the track. A track click pages once,
 * flashes a black box through timer2, then keeps stepping through timer1 until the thumb reaches
 * the clicked point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public partial class MBVScroll : UserControl
    {
        /// <summary>
        /// Raised only when the current zone changes, with the zone's 1-based page and its segment
        /// index times _segmentMove, so the offset is zero or negative.
        /// </summary>
        public event ScrolledEventHandler Scrolled;
        
        /// <summary>
        /// Distance in pixels from the thumb's top to the point where it was grabbed, so a drag
        /// keeps that grab point under the cursor.
        /// </summary>
        private int _offSetY = 0;
        /// <summary>
        /// Pixel offset per segment, stored negative; for example a 1000-pixel page in 51 segments
        /// gives 1000 / 51 = 19, stored as -19.
        /// </summary>
        private int _segmentMove = 0;
        private int _segmentsPerPage = 1;
        private int _pages = 0;
        private int _totalSegments = 1;
        private bool _dragThumb = false;
        private int _viewHeight = 0;
        private int _pageHeight = 0;
        private decimal _relativeTop = 0;
        /// <summary>
        /// Kept as decimal so that zone tops, computed as i * _zoneSize, pick up no rounding drift
        /// along the track.
        /// </summary>
        private decimal _zoneSize = 0.0M;
        /// <summary>
        /// Smallest thumb height in pixels; when the thumb is raised to it, the same amount is
        /// taken off the track before it is split into zones.
        /// </summary>
        private int minSize = 8;
        private List<MouseZone> _mouseZones;        
        private int _currentZone = 0;
        /// <summary>
        /// Zone at the time of the last FireScroll, compared against the current zone to decide
        /// whether Scrolled is raised.
        /// </summary>
        private int _lastZone = 0;
        private bool _mouseHeld = false;
        private bool _pagingUp = false;
        private bool _pagingDown = false;
        /// <summary>
        /// Track Y of the click that started paging; timer1 stops once the thumb covers this point.
        /// </summary>
        private int _mouseY = 0;
        private TrackState _trackState = TrackState.Disengaged;
        /// <summary>
        /// Direction for tmrRoll repeats: true steps up, false steps down.
        /// </summary>
        private bool _rollUp = true;
        private bool _ignoreMove = true;

        internal bool IgnoreMove
        {
            set { _ignoreMove = value; }
        }
        internal int PageHeight
        {
            // Setting any of these three values rebuilds the zones straight away, so each
            // assignment starts from the values set so far.
            set { _pageHeight = value; ReCalc(); }
        }
        internal int Pages
        {
            set { _pages = value; ReCalc(); }
        }
        internal int ViewHeight
        {
            set
            {
                _viewHeight = value;
                ReCalc();
                // Unlike the other setters, this one also moves the thumb back to its stored
                // relative position, since the track may have changed.
                RepositionThumb();
            }
        }

        public MBVScroll()
        {
            InitializeComponent();
        }

        private void MyScroll_Load(object sender, EventArgs e)
        {
            // Set true in its field declaration, cleared here once the control has loaded.
            _ignoreMove = false;
        }

        /// <summary>
        /// Capturing the mouse on enter keeps move events arriving after the pointer leaves, so
        /// OnMouseMove can tell when it has left and release the capture.
        /// </summary>
        private void OnMouseEnter(object sender, EventArgs e)
        {
            Control theControl = (Control)sender;
            theControl.Capture = true;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // With capture held, leaving the control shows up as coordinates outside its bounds
            // rather than as a leave event.
            if (IsMouseOutOfControl((Control)sender, e.X, e.Y))
            {
                OnMouseLeave(sender, e);
            }
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            Control theControl = (Control)sender;
            theControl.Capture = false;
        }

        private void btnArrowUp_Click(object sender, EventArgs e)
        {
            // A click steps exactly one zone; tmrRoll adds further steps while the button stays
            // down.
            ProcessKey("up");
        }

        private void btnArrowDown_Click(object sender, EventArgs e)
        {
            ProcessKey("down");
        }

        /// <summary>
        /// Draws a raised bevel: white on the top and left, black on the outer right and bottom,
        /// and gray one pixel inside those.
        /// </summary>
        private void pnlThumb_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphic = e.Graphics;
            graphic.Clear(pnlThumb.BackColor);

            using (Pen p = new Pen(Color.White))
            {
                //TOP-LEFT
                graphic.DrawLine(p, 1, 1, pnlThumb.Width, 1);       //draw top line
                graphic.DrawLine(p, 1, 1, 1, pnlThumb.Height);      //draw left line

                //BOTTOM-RIGHT
                p.Color = Color.Black;
                graphic.DrawLine(p, pnlThumb.Width - 1, 0, pnlThumb.Width - 1, pnlThumb.Height);    //draw right line
                graphic.DrawLine(p, 0, pnlThumb.Height - 1, pnlThumb.Width - 1, pnlThumb.Height - 1);//draw bottom line

                p.Color = Color.Gray;
                //BOTTOM
                graphic.DrawLine(p, pnlThumb.Width - 2, 1, pnlThumb.Width - 2, pnlThumb.Height);    //draw right line
                graphic.DrawLine(p, 0, pnlThumb.Height - 2, pnlThumb.Width - 2, pnlThumb.Height - 2);//draw bottom line
            }
        }

        private void pnlThumb_MouseDown(object sender, MouseEventArgs e)
        {
            // Hands capture over to the track, so the drag is tracked by pnlTrack_MouseMove.
            SetUpThumbDrag(e.Y);
        }

        private void pnlThumb_MouseUp(object sender, MouseEventArgs e)
        {
            _dragThumb = false;
            pnlThumb.Capture = false;
        }

        private void pnlThumb_Move(object sender, EventArgs e)
        {
            int top = ((Panel)(sender)).Top;
        }

        private void pnlTrack_MouseDown(object sender, MouseEventArgs e)
        {
            // Ignores a second press while a track press is still being handled or paging is under
            // way.
            if (_trackState != TrackState.Disengaged)
            {
                return;
            }

            _trackState = TrackState.MouseDown;

            _mouseY = e.Y;
            // A click above the thumb calls FirePageDown, which moves the thumb to the top of the
            // previous page; a click below it calls FirePageUp, which moves it to the next page.
            if (e.Y < pnlThumb.Top)
            {
                FirePageDown();
            }
            else
            {
                FirePageUp();
            }

            // FireScroll runs Application.DoEvents, so the MouseUp handler can run during this
            // call and set DoReset, which is checked next.
            FireScroll();

            //reset - scrollbar not working after mouse down on ??
            if (_trackState == TrackState.DoReset)
            {
                ResetAllFlags();
            }

            _trackState = TrackState.MouseHeld;
        }

        /// <summary>
        /// A negative delta moves one zone down the track, and any other delta moves one zone up.
        /// </summary>
        internal void OnMouseWheel(int delta)
        {
            if (delta < 0)
            {
                IncrementZone();
            }
            else
            {
                DecrementZone();
            }

            FireScroll();
        }

        private void pnlTrack_MouseMove(object sender, MouseEventArgs e)
        {
            //if we are paging, ignore this event
            if (timer1.Enabled)
            {
                return;
            }

            if (!pnlTrack.Capture)
            {
                return;
            }

            //if we are dragging the thumb, then we can just set the top of the thumb prior to the mouse-up event
            if (_dragThumb)
            {
                // Worked example: track 190, thumb 8, pointer at 200 and grab offset 3 give 197,
                // which is clamped to 190 - 8 = 182.
                int top = e.Y - _offSetY;

                if (top < 0)
                {
                    top = 0;
                }
                else
                {
                    if (top + pnlThumb.Height > pnlTrack.Height)
                        top = pnlTrack.Height - pnlThumb.Height;
                }

                // During a drag the thumb moves freely; it is snapped to a zone only on mouse up.
                pnlThumb.Top = top;
                pnlThumb.Invalidate();
            }
            else
            {
                //if there is a mouse-down on the track that was not on the thumb, we will later reset all flags in the mouse-up event
                //this releases the mouse-down and prevents the scrolling
                if (IsMouseOutOfControl((Control)sender, e.X, e.Y) ||
                    IsMouseInThumb(e.Y))
                {
                    OnMouseLeave(sender, e);
                }
            }
        }

        private void pnlTrack_MouseUp(object sender, MouseEventArgs e)
        {
            // The zone is picked from the pointer's Y on release, not from the thumb's top.
            // FireScroll then leaves the dropped thumb in place, since _dragThumb is still set.
            if (_dragThumb)
            {
                SetCurrentMouseZoneByTop(e.Y);
                FireScroll();
            }

            // Reached during the DoEvents inside pnlTrack_MouseDown; DoReset tells that handler to
            // reset once its own work is done.
            if (_trackState == TrackState.MouseDown)
            {
                _trackState = TrackState.DoReset;
            }
            else
            {
                //reset all flags
                ResetAllFlags();
            }
        }

        /// <summary>
        /// Both step methods clamp to the zone list, so repeated steps at either end do nothing.
        /// </summary>
        private void DecrementZone()
        {
            if (_currentZone > 0)
            {
                _currentZone--;
            }
        }

        private void IncrementZone()
        {
            if (_currentZone < (_mouseZones.Count - 1))
            {
                _currentZone++;
            }
        }

        /// <summary>
        /// Zone bounds are inclusive at both ends, so a value on a shared boundary matches the
        /// earlier zone. A value matching no zone goes to the first zone if below 1, otherwise to
        /// the last.
        /// </summary>
        private void SetCurrentMouseZoneByTop(int top)
        {
            bool result = false;
                
            for (int i = 0; i < _mouseZones.Count; i++)
            {
                if (top >= _mouseZones[i].Top &&
                    top <= _mouseZones[i].Bottom)
                {
                    _currentZone = i;
                    result = true;
                    break;
                }
            }

            if (!result)
            {
                if (top < 1)
                {
                    _currentZone = 0;
                }
                else
                {
                    _currentZone = _mouseZones.Count - 1;
                }
            }
        }

        private void FireScroll()
        {
            // Stored before the thumb is snapped, so RepositionThumb can restore this fraction of
            // the track after a resize.
            _relativeTop = (decimal)pnlThumb.Top / pnlTrack.Height;

            if (!_dragThumb)
            {
                pnlThumb.Top = (int)_mouseZones[_currentZone].Top;
            }

            pnlThumb.Invalidate();
            // Lets the thumb repaint now, before the Scrolled handlers run, and also lets other
            // queued mouse and timer events run here.
            Application.DoEvents();


            if (_currentZone != _lastZone &&
                Scrolled != null )
            {
                // Worked example: with 51 segments per page and _segmentMove -19, zone 54 is page
                // 2, segment 3, and gives an offset of -57.
                Scrolled(new MBScrollEventArgs(_mouseZones[_currentZone].Page, _mouseZones[_currentZone].Segment * _segmentMove));
            }
            _lastZone = _currentZone;
        }

        private void ResetAllFlags()
        {
            _pagingUp = false;
            _pagingDown = false;
            _mouseHeld = false;
            timer1.Enabled = false;

            // A black box still counting down on timer2 is left for timer2_Tick to hide.
            if (!timer2.Enabled)
            {
                pnlBlackBox.Visible = false;
            }

            _dragThumb = false;
            pnlTrack.Capture = false;
            _trackState = TrackState.Disengaged;
        }

        /// <summary>
        /// timer1 is not started here; timer2_Tick starts it once the flash ends, and the interval
        /// given here sets the delay before the first repeat.
        /// </summary>
        private void FlashBlackBox(int interval)
        {
            pnlBlackBox.Visible = true;
            timer2.Enabled = true;
            timer1.Interval = interval;
        }

        /// <summary>
        /// Sets the current zone as a side effect when the thumb's top lies within one; otherwise
        /// it returns the first zone and leaves the current zone alone.
        /// </summary>
        private MouseZone GetMouseZone()
        {
            for (int i = 0; i < _mouseZones.Count; i++)
            {
                if (pnlThumb.Top >= _mouseZones[i].Top &&
                    pnlThumb.Top <= _mouseZones[i].Bottom)
                {
                    _currentZone = i;
                    return _mouseZones[i];
                }
            }

            return _mouseZones[0];
        }

        internal void RepositionThumb()
        {
            _ignoreMove = true;

            int top = (int)(pnlTrack.Height * _relativeTop);

            // Any top below 1, including zero, sets the thumb to the very top.
            if (top < 1)
            {
                pnlThumb.Top = 0;
            }
            else
            {
                pnlThumb.Top = top;
            }         
             _ignoreMove = false;
        }

        private void ReCalc()
        {
            // Without pages or a view height the thumb and zones use a tenth of the track, and the
            // segment counts keep their earlier values.
            if (_pages == 0 ||
                _viewHeight == 0)
            {
                pnlThumb.Height = pnlTrack.Height / 10;
                _zoneSize = pnlTrack.Height / 10;
            }
            else
            {
                if (_pageHeight <= _viewHeight)
                {
                    _segmentsPerPage = 1;
                }
                else
                {
                    // Worked example: page 1000, view 200 gives 200 / 10 = 20 and 1000 / 20 + 1 =
                    // 51 segments. Max keeps the divisor at least 1 when the view is under 10
                    // pixels.
                    _segmentsPerPage = (_pageHeight / Math.Max(1, _viewHeight / 10)) + 1;
                }
                
                _totalSegments = _segmentsPerPage * _pages;
                // Worked example: 51 segments times 2 pages gives 102; 190 / 102 = 1, which is
                // below minSize, so the thumb is set to 8 and the zones split 182 pixels, about
                // 1.78 each.
                pnlThumb.Height = pnlTrack.Height / _totalSegments;
                int reserve = minSize;

                if (pnlThumb.Height < minSize)
                {
                    pnlThumb.Height = minSize;
                }
                else
                {
                    // When a thumb of at least minSize is computed, no space is reserved for this
                    // ReCalc and zones span the whole track.
                    reserve = 0;
                }

                _zoneSize = (decimal)(pnlTrack.Height - reserve) / _totalSegments;
            }

            _segmentMove = _pageHeight / _segmentsPerPage * -1;
            SetMouseZones();
            pnlThumb.Invalidate();
        }

        /// <summary>
        /// Builds _totalSegments zones from the top of the track down, each _zoneSize high and
        /// numbered page by page; with 2 segments per page and 4 in all, the pairs are (1,0),
        /// (1,1), (2,0), (2,1).
        /// </summary>
        private void SetMouseZones()
        {
            _mouseZones = new List<MouseZone>();

            int page = 1;
            int segment = 0;
            decimal top = 0;
            decimal bottom = 0;
            for (int i = 0; i < _totalSegments; i++)
            {
                if (segment == _segmentsPerPage)
                {
                    page++;
                    segment = 0;
                }

                top = i * _zoneSize;
                bottom = top + _zoneSize;
                _mouseZones.Add(new MouseZone(top, bottom, page, segment));
                segment++;
            }

            // Keeps the current zone inside a list that may have shrunk, and at 0 for an empty
            // one.
            if (_currentZone > _mouseZones.Count - 1)
            {
                _currentZone = Math.Max(0, _mouseZones.Count - 1);
            }
        }

        private bool IsMouseInThumb(int mouseY)
        {
            return (((mouseY >= pnlThumb.Top) & (mouseY <= (pnlThumb.Top + pnlThumb.Height))));
        }

        private void SetUpThumbDrag(int mouseY)
        {
            // _offSetY is taken in thumb coordinates, which is the grab point's distance from the
            // thumb top.
            _dragThumb = true;
            _offSetY = mouseY;
            OnMouseLeave(pnlThumb, null);
            OnMouseEnter(pnlTrack, null);
        }

        private void FirePageUp()
        {
            // Extends the box from the thumb's bottom to the end of the track.
            pnlThumb.Top = SetToTopOfNextPage();
            pnlBlackBox.Top = pnlThumb.Top + pnlThumb.Height;
            pnlBlackBox.Height = pnlTrack.Height - pnlBlackBox.Top;

            // The flash, and the restart of the repeat delay, happen only when the paging
            // direction changes.
            if (!_pagingUp)
            {
                _pagingDown = false;
                _pagingUp = true;
                FlashBlackBox(500);
            }
        }

        private void FirePageDown()
        {
            pnlThumb.Top = SetToTopOfPreviousPage();
            // Extends the box from the track top down to the thumb.
            pnlBlackBox.Top = 0;
            pnlBlackBox.Height = pnlThumb.Top;

            if (!_pagingDown)
            {
                _pagingUp = false;
                _pagingDown = true;
                FlashBlackBox(500);
            }
        }

        /// <summary>
        /// Worked example with zones (1,0), (1,1), (2,0), (2,1) and the current zone 3: zone 2 is
        /// also page 2, so it steps back to zone 1 on page 1, then forward to zone 2. From zone 2
        /// the target page is 1, so it goes to zone 0.
        /// </summary>
        internal int SetToTopOfPreviousPage()
        {
            if (_mouseZones[_currentZone].Page == 1)
            {
                _currentZone = 0;
            }
            else
            {
                int dummy = 0;

                if (_mouseZones[_currentZone - 1].Page == _mouseZones[_currentZone].Page)
                {
                    //we are in the middle of this flipping page
                    //ex. we have been scrolling down through page 2, we get here because we are now flipping up through segments back to the top of page 2
                    //se we are still on page 2
                    dummy = _mouseZones[_currentZone].Page;
                }
                else
                {
                    dummy = _mouseZones[_currentZone].Page - 1;
                }

                if (dummy == 1)
                {
                    _currentZone = 0;
                }
                else
                {
                    //repeat going back at current zone - 1 until we get to the top of the page
                    while (dummy <= _mouseZones[_currentZone].Page)
                    {
                        DecrementZone();
                    }
                    _currentZone++;
                }
            }

            return (int)_mouseZones[_currentZone].Top;
        }

        internal int SetToTopOfNextPage()
        {
            // Steps forward until the page number changes, or stops at the last zone, and returns
            // the top of the zone it reached.
            int dummy = _mouseZones[_currentZone].Page;

            //repeat advancing zone until the page changes
            while (dummy == _mouseZones[_currentZone].Page)
            {
                IncrementZone();

                //in case we are at the bottom
                if (_currentZone == _mouseZones.Count - 1)
                {
                    break;
                }
            }

            return (int)_mouseZones[_currentZone].Top;
        }

        /// <summary>
        /// Rounds using only the first digit of the remainder's text; for example top 100 with a
        /// 30-pixel thumb leaves 3 remainder 10, digit 1, so it gives 90. The result is then
        /// clamped against _mouseY according to the side it lies on.
        /// </summary>
        private int RoundToNearestSegment(int top)
        {
            //in case the thumb somehow lost its position
            if (top <= 2)
            {
                timer1.Enabled = false;
                return 0;
            }
            
            //if next top is actually anywhere above the actual edge of the track, then go to the very bottom
            if (top < 2)
            {
                timer1.Enabled = false;
                return pnlTrack.Height - pnlThumb.Height;
            }

            //round to the nearest segment relative to whatever direction we are moving and where we started
            int remainder = 0;
            long result = System.Math.DivRem(top, pnlThumb.Height, out remainder);

            if (remainder > 0)
            {
                int fifthsDecimal = int.Parse(remainder.ToString()[0].ToString());

                if (fifthsDecimal >= 5)
                {
                    result = result + 1;
                }
            }

            int retVal = (int)(result * pnlThumb.Height);

            //if we are moving down, make sure that it does not go above the current mouse position
            //if we are moving up, make sure it does not go below the current mouse position
            if (_mouseY < pnlThumb.Top)
            {
                if (retVal < _mouseY)
                {
                    retVal = _mouseY;
                }
            }
            else
            {
                if (retVal > _mouseY)
                {
                    retVal = _mouseY;
                }
            }

            return retVal;
        }

        private bool IsMouseOutOfControl(Control control, int X, int Y)
        {
            // Non-short-circuit ORs; a point exactly on the right or bottom edge still counts as
            // inside.
            return ((X < 0) | (Y < 0) | (Y > control.Height) | (X > control.Width));
        }

        private void DrawBlackBox()
        {
            // A top of 0 is set only by FirePageDown, so it marks the region above the thumb;
            // otherwise the box fills the region below it.
            if (pnlBlackBox.Top == 0)
            {
                pnlBlackBox.Height = pnlThumb.Top;
            }
            else
            {
                pnlBlackBox.Top = pnlThumb.Top + pnlThumb.Height;
                pnlBlackBox.Height = pnlTrack.Height - pnlBlackBox.Top;
            }
        }

        internal void SetToPage(int page)
        {
            // Callers give a 0-based page while zones are numbered from 1. If no zone has that
            // page, the current zone stays as it is, but FireScroll still runs.
            page++;
            for (int i = 0; i < _mouseZones.Count; i++)
            {
                if (_mouseZones[i].Page == page)
                {
                    _currentZone = i;
                    break;
                }
            }

            FireScroll();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Paging stops when the thumb has reached the clicked point or when the press has been
            // released.
            if (IsMouseInThumb(_mouseY) || 
                _trackState == TrackState.DoReset)
            {
                ResetAllFlags();
            }
            else
            {   
                pnlBlackBox.Visible = true;

                // The first tick only marks the press as held; steps start on the next tick.
                if (!_mouseHeld)
                {
                    _mouseHeld = true;
                }
                else
                {
                    if (_pagingUp)
                    {
                        IncrementZone();
                    }
                    else if (_pagingDown)
                    {
                        DecrementZone();
                    }
                }
                // After the first repeat the steps come every 25 ms.
                timer1.Interval = 25;
                DrawBlackBox();
                Application.DoEvents();
                FireScroll();
            }
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            pnlBlackBox.Visible = false;
            timer2.Enabled = false;

            // timer2 runs for 75 ms; when it ends, the repeat starts only if the track button is
            // still down.
            if (_trackState == TrackState.MouseHeld)
            {
                timer1.Enabled = true;
            }
        }

        internal void ProcessKey(string key)
        {
            // Any string other than "down" moves up.
            if (key == "down")
            {
                IncrementZone();
            }
            else
            {
                DecrementZone();
            }

            FireScroll();
        }

        private void btnArrowDown_MouseDown(object sender, MouseEventArgs e)
        {
            _rollUp = false;
            tmrRoll.Start();
        }

        private void btnArrowUp_MouseDown(object sender, MouseEventArgs e)
        {
            _rollUp = true;
            tmrRoll.Start();
        }

        private void tmrRoll_Tick(object sender, EventArgs e)
        {
            // The repeat ends on the first tick after the left button is released, or when any
            // other button is also held.
            if (MouseButtons != MouseButtons.Left)
            {
                tmrRoll.Stop();
                return;
            }
            if (_rollUp)
            {
                //scroll up
                ProcessKey("up");
            }
            else
            {
                //scroll down
                ProcessKey("down");
            }
        }

        /// <summary>
        /// Track press states: MouseDown lasts only while pnlTrack_MouseDown is running, MouseHeld
        /// while the button stays down afterwards, and DoReset marks a release that came in during
        /// MouseDown.
        /// </summary>
        enum TrackState
        {
            Disengaged,
            MouseDown,
            MouseHeld,
            DoReset
        }
    }
}
