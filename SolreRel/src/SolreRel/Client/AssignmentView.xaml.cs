#region Using Directives

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using SolreRel.ViewModel;
using GalaSoft.MvvmLight.Messaging;

#endregion
using SolreRel.Service;

namespace SolreRel.Client
{
    public partial class AssignmentView
    {

        public static AssignmentView instance = new AssignmentView();

        private static ZoomableCanvas AssignmentCanvas;
        private static ZoomableCanvas EmpCanvas;
        private static ZoomableCanvas TimelineCanvas;

        Point LastMousePosition;

        int drag = 0;
        Point origPos;
        Point? zoomTargetPos;
        Point? zoomTimelineTargetPos;
        Point? zoomEmpTargetPos;
        double zoomScaleFact;
        double scaleTo;

        AssignmentViewModel draggedAssignment;

        public AssignmentView()
        {
            InitializeComponent();

            Messenger.Default.Register<AssignmentViewModel>(this, OnZoomMessage);
            Messenger.Default.Register<Vector>(this, onPanMessage);
        }

        /// <summary>
        /// Moves the existing Ibases and Assignments with given Vector
        /// </summary>
        /// <param name="val">Pan Vector</param>
        void updatePan(Vector val)
        {
            // The assignment canvas moves on both axes; the timeline follows only X and the staff
            // list only Y, so the three stay aligned. The pan starts from the offset on screen and
            // ends a zoom animation that still holds it.
            AssignmentCanvas.Offset += val;
            AssignmentCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, null);

            Vector panForTimeline = new Vector(val.X, 0);
            TimelineCanvas.Offset += panForTimeline;
            TimelineCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, null);

            Vector panForEmployees = new Vector(0, val.Y);
            EmpCanvas.Offset += panForEmployees;
            EmpCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, null);
            zoomTargetPos = zoomTimelineTargetPos = zoomEmpTargetPos = null;

            // The board may not scroll above the first row: a negative Y offset is pushed back to
            // 0 on the assignment and staff canvases together.
            if (AssignmentCanvas.Offset.Y < 0)
            {
                Vector panToTop = new Vector(0, AssignmentCanvas.Offset.Y * -1);
                AssignmentCanvas.Offset += panToTop;
                EmpCanvas.Offset += panToTop;
            }

        }

        /// <summary>
        /// Calls updatePan Thread-Safe
        /// </summary>
        void onPanMessage(Vector val)
        {
            // Pan messages may come from a non-UI thread, so the offset change is queued on the
            // canvas dispatcher.
            AssignmentCanvas.Dispatcher.BeginInvoke(new Action<Vector>(updatePan), val);
        }

        /// <summary>
        /// Listens to Messenger and zooms to assignment if they are not in viewbox
        /// </summary>
        void OnZoomMessage(AssignmentViewModel a)
        {
            // Does nothing when the assignment already lies fully inside the visible viewbox.
            if (AssignmentCanvas.ActualViewbox.Top < a.Y && AssignmentCanvas.ActualViewbox.Left < a.X && AssignmentCanvas.ActualViewbox.Right > (a.X + a.Width) && AssignmentCanvas.ActualViewbox.Bottom > (a.Y + a.Height))
            {
                return;
            }

            TimeSpan timeForOffsetAnimation = new TimeSpan(0, 0, 0, 4);
            TimeSpan timeForScaleAnimation = new TimeSpan(0, 0, 0, 2);

            Point dstOffset = new Point();
            // Centres the assignment in the viewbox; Y is clamped at 0 like manual panning. The
            // offset is in scaled units.
            dstOffset.X = (a.X - (AssignmentCanvas.ActualViewbox.Width / 2)) * AssignmentCanvas.Scale;
            dstOffset.Y = (a.Y - (AssignmentCanvas.ActualViewbox.Height / 2)) * AssignmentCanvas.Scale;
            if (dstOffset.Y < 0)
                dstOffset.Y = 0;

            // Stored so a pan or wheel zoom that interrupts the animation can jump straight to the
            // intended end position.
            zoomTargetPos = dstOffset;

            PointAnimation panCanvasAnimation = new PointAnimation();
            panCanvasAnimation.From = AssignmentCanvas.Offset;
            panCanvasAnimation.To = dstOffset;
            panCanvasAnimation.AccelerationRatio = 0.25;
            panCanvasAnimation.DecelerationRatio = 0.25;
            panCanvasAnimation.Duration = timeForOffsetAnimation;

            LastMousePosition = dstOffset;
            AssignmentCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, panCanvasAnimation);

            Point timelineOffset = new Point(dstOffset.X, 0);

            PointAnimation panTimelineAnimation = new PointAnimation();
            panTimelineAnimation.From = TimelineCanvas.Offset;
            panTimelineAnimation.To = timelineOffset;
            panTimelineAnimation.DecelerationRatio = 0.25;
            panTimelineAnimation.AccelerationRatio = 0.25;
            panTimelineAnimation.Duration = timeForOffsetAnimation;
            zoomTimelineTargetPos = timelineOffset;
            TimelineCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, panTimelineAnimation);

            Point empOffset = new Point(0, dstOffset.Y);

            PointAnimation panEmpAnimation = new PointAnimation();
            panEmpAnimation.From = EmpCanvas.Offset;
            panEmpAnimation.To = empOffset;
            panEmpAnimation.DecelerationRatio = 0.25;
            panEmpAnimation.AccelerationRatio = 0.25;
            panEmpAnimation.Duration = timeForOffsetAnimation;
            zoomEmpTargetPos = empOffset;
            EmpCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, panEmpAnimation);

            // Distance in scaled units from the current offset to the target, over the viewbox
            // width.
            double distance = Math.Sqrt(Math.Pow(AssignmentCanvas.Offset.X - dstOffset.X, 2) +
                                        Math.Pow(AssignmentCanvas.Offset.Y - dstOffset.Y, 2));
            double relDistance = distance / AssignmentCanvas.ActualViewbox.Width;
            if (relDistance > 1)
            {
                // Turns the distance into a zoom-out factor below 1; e.g. 2 widths gives
                // (2^-2)^0.1 ≈ 0.87, 10 widths ≈ 0.50.
                relDistance = Math.Pow(Math.Pow(2, -relDistance), 0.1);

                zoomScaleFact = relDistance;

                // This animation gets a Completed handler but is never started here.
                DoubleAnimation scaleStartAnimation = new DoubleAnimation();
                scaleStartAnimation.From = AssignmentCanvas.Scale;
                scaleStartAnimation.To = AssignmentCanvas.Scale * zoomScaleFact;
                scaleStartAnimation.Duration = timeForScaleAnimation;
                scaleStartAnimation.AccelerationRatio = 0.8;
                scaleStartAnimation.Completed += new EventHandler(scaleStart_Completed);
            }
        }

        /// <summary>
        /// Animates the scale from the zoomed-out value back to the base scale on all three
        /// canvases in one second.
        /// </summary>
        private void scaleStart_Completed(object sender, EventArgs e)
        {
            AnimationClock animationClock = (AnimationClock)sender;

            double val = (double)animationClock.Timeline.GetAnimationBaseValue(ZoomableCanvas.ScaleProperty);

            DoubleAnimation scaleEndAnimation = new DoubleAnimation();
            scaleEndAnimation.From = val * zoomScaleFact;
            scaleEndAnimation.To = val;
            scaleEndAnimation.Duration = new TimeSpan(0, 0, 1);
            scaleEndAnimation.DecelerationRatio = 0.5;

            AssignmentCanvas.BeginAnimation(ZoomableCanvas.ScaleProperty, scaleEndAnimation);
            TimelineCanvas.BeginAnimation(ZoomableCanvas.ScaleProperty, scaleEndAnimation);
            EmpCanvas.BeginAnimation(ZoomableCanvas.ScaleProperty, scaleEndAnimation);
        }

        private void ZoomableCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            AssignmentCanvas = (ZoomableCanvas)sender;
            // Keeps the starting scale so the wheel-zoom handler has a value before the first
            // wheel event.
            scaleTo = AssignmentCanvas.Scale;
        }

        private void ZoomableCanvasTimeline_Loaded(object sender, RoutedEventArgs e)
        {
            TimelineCanvas = (ZoomableCanvas)sender;
        }

        private void ZoomableCanvasEmp_Loaded(object sender, RoutedEventArgs e)
        {
            EmpCanvas = (ZoomableCanvas)sender;
        }

        /// <summary>
        /// Occurs when user wants to drag and drop elements. Elements are always in the middle of pointer.
        /// Also is used for drag viewport. Calculates offset between two mouse events and pans the canvas. 
        /// </summary>
        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            //relative Mouse Position
            Point p = e.GetPosition(AssignmentsList);

            if (e.LeftButton == MouseButtonState.Pressed && !(e.OriginalSource is Thumb) && !(e.OriginalSource is Button))
            {
                //move canvas if not dragging an element
                if (drag != 1)
                {
                    //Remove Animataion for normal Canvasmoves
                    AssignmentCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, null);
                    TimelineCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, null);
                    EmpCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, null);

                    // A running zoom or pan animation is cut off; snapping to its target keeps the
                    // three canvases aligned before the manual pan starts.
                    if (zoomTargetPos != null)
                    {
                        AssignmentCanvas.Offset = zoomTargetPos.Value;
                        TimelineCanvas.Offset = zoomTimelineTargetPos.Value;
                        EmpCanvas.Offset = zoomEmpTargetPos.Value;
                        zoomTargetPos = null;
                        zoomEmpTargetPos = null;
                        zoomTimelineTargetPos = null;
                    }

                    CaptureMouse();

                    //Calculate distance from previous mouseevent to current. Mouseevent sometimes arrives later than it should.
                    Vector distance = p - LastMousePosition;

                    // Cancels the vertical part of the move if it would take the offset above the
                    // top edge.
                    if (AssignmentCanvas.Offset.Y - distance.Y < 0)
                    {
                        distance.Y = 0;
                    }

                    //Pan Canvas. Offset - distance instead of Offset + distance
                    //because Canvas works like PortWindow and Forms.
                    AssignmentCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, null);

                    // Offset moves opposite to the mouse so the content follows the pointer.
                    AssignmentCanvas.Offset -= distance;
                    Vector moveTimeline = new Vector(distance.X, 0);
                    TimelineCanvas.Offset -= moveTimeline;

                    Vector moveEmployee = new Vector(0, distance.Y);
                    EmpCanvas.Offset -= moveEmployee;
                    e.Handled = true;
                }
                else
                {
                    //If user wants to drag an element, the viewport is locked

                    Point CurrentMousePosition = e.GetPosition(AssignmentCanvas);
                    // Moves the assignment by the pointer delta in canvas coordinates, keeping the
                    // grab point under the cursor.
                    Vector offset = CurrentMousePosition - origPos;
                    origPos = CurrentMousePosition;
                    draggedAssignment.IsDragging = true;
                    draggedAssignment.X += offset.X;
                    draggedAssignment.Y += offset.Y;

                    e.Handled = true;
                }
            }
            else
            {
                this.ReleaseMouseCapture();
            }
            LastMousePosition = p;
        }

        /// <summary>
        /// Zooms in in the Assignmentcanvas with animation.
        /// </summary>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {

            // One wheel notch (Delta 120) scales by 2^(1/4) ≈ 1.19; four notches double the scale.
            double zoomFact = Math.Pow(2, (e.Delta / 4d / 120d));

            DoubleAnimation doubleAnim = new DoubleAnimation();
            doubleAnim.From = AssignmentCanvas.Scale;
            doubleAnim.To = AssignmentCanvas.Scale * zoomFact;

            // Remembered so the completed handler can publish the final scale after the animation
            // is removed.
            scaleTo = (double)doubleAnim.To;

            doubleAnim.Duration = new TimeSpan(0, 0, 0, 0, 250);
            doubleAnim.Completed += new EventHandler(MouseWheelScale_Completed);

            AssignmentCanvas.BeginAnimation(ZoomableCanvas.ScaleProperty, doubleAnim);
            EmpCanvas.BeginAnimation(ZoomableCanvas.ScaleProperty, doubleAnim);
            TimelineCanvas.BeginAnimation(ZoomableCanvas.ScaleProperty, doubleAnim);

            Point pt = e.GetPosition(AssignmentsList);
            LastMousePosition = pt;

            Vector mVec = (Vector)pt;
            // Keeps the canvas point under the mouse fixed while zooming: new offset = (offset +
            // mouse) * factor − mouse.
            Vector vecDiff = ((Vector)AssignmentCanvas.Offset + mVec) * zoomFact - mVec;
            Point dstPoint = new Point(vecDiff.X, vecDiff.Y);

            if (dstPoint.Y < 0)
            {
                dstPoint.Y = 0;
            }

            zoomTargetPos = dstPoint;

            PointAnimation p = new PointAnimation();
            p.From = AssignmentCanvas.Offset;
            p.To = dstPoint;
            p.Duration = new TimeSpan(0, 0, 0, 0, 250);

            AssignmentCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, p);

            PointAnimation pTimeline = new PointAnimation();
            pTimeline.From = TimelineCanvas.Offset;
            pTimeline.To = new Point(dstPoint.X, 0);
            zoomTimelineTargetPos = pTimeline.To;
            pTimeline.Duration = new TimeSpan(0, 0, 0, 0, 250);

            TimelineCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, pTimeline);

            PointAnimation pEmp = new PointAnimation();
            pEmp.From = EmpCanvas.Offset;
            pEmp.To = new Point(0, dstPoint.Y);
            zoomEmpTargetPos = pEmp.To;
            pEmp.Duration = pTimeline.Duration;

            EmpCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, pEmp);
            e.Handled = true;
        }

        private void MouseWheelScale_Completed(object sender, EventArgs e)
        {
            // Removing the animations restores base values, so the scale and offsets are written
            // back as plain values afterwards to keep the zoomed view.
            AssignmentCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, null);
            TimelineCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, null);
            EmpCanvas.BeginAnimation(ZoomableCanvas.OffsetProperty, null);
            AssignmentCanvas.BeginAnimation(ZoomableCanvas.ScaleProperty, null);
            TimelineCanvas.BeginAnimation(ZoomableCanvas.ScaleProperty, null);
            EmpCanvas.BeginAnimation(ZoomableCanvas.ScaleProperty, null);

            ViewModelLocator.MainStatic.CanvasScaleFactor = scaleTo;

            if (zoomTargetPos != null)
                AssignmentCanvas.Offset = zoomTargetPos.Value;
            if (zoomTimelineTargetPos != null)
                TimelineCanvas.Offset = zoomTimelineTargetPos.Value;
            if (zoomEmpTargetPos != null)
                EmpCanvas.Offset = zoomEmpTargetPos.Value;
        }

        /// <summary>
        /// Occurs when Assignments on Overview are clicked. 
        /// Resets dragMode (for Canvas) and stores the position of Mouse in Variable 
        /// to give a reference for Offset calculation.
        /// </summary>
        private void Element_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Border b = (Border)sender;
            AssignmentViewModel a = (AssignmentViewModel)b.DataContext;

            // Bars cannot be picked up or dragged.
            if (a.Type == (int)AssignmentType.bar)
                return;

            origPos = e.GetPosition(AssignmentCanvas);

            drag = 1;
            draggedAssignment = a;

            // The broadcast also reaches OnZoomMessage, which scrolls to the clicked assignment if
            // it lies outside the view.
            Messenger.Default.Send<AssignmentViewModel>(draggedAssignment);
            e.Handled = true;

        }

        /// <summary>
        /// Occurs when one has started to drag an element and releases the mousebutton. Rounds elements and sets them to the next employee
        /// </summary>
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            if (drag == 1)
            {
                // Snaps the dropped assignment onto an employee row and rounds its time before the
                // drag state is cleared.
                draggedAssignment.SetToNextEmployee();
                draggedAssignment.RoundMinutes();
                draggedAssignment.Opacity = draggedAssignment.State == AssignmentState.Done ? 0.5 : 1;
                draggedAssignment.IsDragging = false;
                drag = 0;
                draggedAssignment = null;
                e.Handled = true;
            }


            base.OnPreviewMouseUp(e);
        }
        /// <summary>
        /// Occurs when an Ibase is dropped on canvas, a new assignment is created by viewmodel.
        /// Details of Ibase will be filled into new assignment.
        /// </summary>
        private void AssignmentsList_Drop(object sender, DragEventArgs e)
        {
            //Parameters: sender: Overviewcanvas, 
            //e: relative mouse coordinates | e.Data returns the dragged Ibase
            if (e.Data.GetDataPresent("failure") || e.Data.GetDataPresent("assignment"))
            {
                CustIBaseViewModel custIBase;

                Point mousePos = e.GetPosition((AssignmentsList));
                AssignmentViewModel a = new AssignmentViewModel(ViewModelLocator.MainStatic);
                // Faults become failures and leave the open-fault list; imported installations
                // become maintenance.
                if (e.Data.GetDataPresent("failure"))
                {
                    // drag and drop came from failures
                    custIBase = e.Data.GetData("failure") as CustIBaseViewModel;
                    a.Type = (int)AssignmentType.failure;
                    ViewModelLocator.MainStatic.RemoveOpenFailure(custIBase.Model.Ibase);
                }
                else
                {
                    // otherwise we come from imported ibases
                    custIBase = e.Data.GetData("assignment") as CustIBaseViewModel;
                    a.Type = (int)AssignmentType.maintenance;
                }



                a.Model.CCity = custIBase.Model.City;
                a.Model.CHNr = custIBase.Model.HNr;
                a.Model.City = custIBase.Model.IBaseCity;
                a.Model.CPost_code = custIBase.Model.Post_code;
                a.Model.CStreet = custIBase.Model.Street;
                a.Model.fix = false;
                a.Model.HNr = custIBase.Model.IBaseHNr;
                a.Model.Ibase = custIBase.Model.Ibase;
                a.Model.Info = custIBase.Model.Info;
                a.IsSelected = true;
                a.Model.Name = custIBase.Model.Name;
                a.Model.Phone = custIBase.Model.Phone;
                a.Model.Post_code = custIBase.Model.IBasePostCode;
                a.State = AssignmentState.ToDo;
                a.Model.Street = custIBase.Model.IBaseStreet;
                a.Duration = ViewModelLocator.MainStatic.DefaultAssignmentDuration;
                a.Height = ViewModelLocator.MainStatic.ElementHeight;
                // Drop position in canvas coordinates, centred on the mouse with the new
                // assignment's width and height.
                a.X = (AssignmentCanvas.Offset.X + mousePos.X) / AssignmentCanvas.Scale - a.Width / 2;
                a.Y = (AssignmentCanvas.Offset.Y + mousePos.Y) / AssignmentCanvas.Scale - a.Height / 2;

                // Duration must be set before To is derived from From.
                a.To = a.From.AddMinutes(a.Duration);

                a.SetToNextEmployee();

                ViewModelLocator.MainStatic.InsertDragDropAssignment(a.GetAssignmentObject());
            }
        }

    }
}
