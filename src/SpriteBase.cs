/*
 * Keeps a canvas-placed control in step with a Farseer physics body. A derived control assigns
 * RotationTransform and TranslationTransform and sets its size before assigning BodyObject,
 * because the setter uses all of them. After that each Update copies the body's position into the
 * Canvas.Left and Top offsets and its rotation into the rotate transform. GetBounds reads those
 * offsets back to give the drawn box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;

namespace PolygonDemo
{
    public class SpriteBase : UserControl
    {
        /// <summary>
        /// Null until the BodyObject setter runs, and while null Update does nothing.
        /// </summary>
        Body _bodyObject;
        /// <summary>
        /// Last position written to the control, so Update touches the UI only when a value
        /// changes; these start at 0, which matches the default canvas offset of 0.
        /// </summary>
        float _X;
        float _Y;
        float _rotation;

        private PhysicsSimulator _physicsSimulator;
        public PhysicsSimulator PhysicsSimulatorObject { get { return _physicsSimulator; } set { _physicsSimulator = value; } }

        private RotateTransform _rotateTransform;
        public RotateTransform RotationTransform { get { return _rotateTransform; } set { _rotateTransform = value; } }

        private TranslateTransform _translateTransform;
        public TranslateTransform TranslationTransform { get { return _translateTransform; } set { _translateTransform = value; } }

        private Canvas _root;
        public Canvas RootCanvas { get { return _root; } set { _root = value; } }


        public SpriteBase(PhysicsSimulator physicsSim)
        {
            PhysicsSimulatorObject = physicsSim;
        }

        public Body BodyObject
        {
            get { return _bodyObject; }
            set
            {
                _bodyObject = value;
                // Shifts the control left and up by half its size so the canvas offset marks its
                // centre, and rotates about that centre: a 100 by 40 control gets a translation of
                // (-50, -20) and a rotation centre of (50, 20).
                TranslationTransform.X = -getWidth / 2.0;
                TranslationTransform.Y = -getHeight / 2.0;
                RotationTransform.CenterX = getWidth / 2.0;
                RotationTransform.CenterY = getHeight / 2.0;
            }
        }

        public virtual void Update()
        {
            // Only update if we have a physics object
            if (this.BodyObject == null)
                return;

            // If position changes, update the sprite location
            if (_X != BodyObject.Position.X)
            {
                _X = BodyObject.Position.X;
                this.SetValue(Canvas.LeftProperty, Convert.ToDouble(_X));
            }
            if (_Y != BodyObject.Position.Y)
            {
                _Y = BodyObject.Position.Y;
                this.SetValue(Canvas.TopProperty, Convert.ToDouble(_Y));
            }
            if (BodyObject.Rotation != _rotation)
            {
                _rotation = BodyObject.Rotation;
                // Converts the body's radians to degrees, so a rotation of π/2 becomes 90.
                RotationTransform.Angle = _rotation * 360.0 / (2 * Math.PI);
            }
        }


        private bool _isActive = true;
        public virtual bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                _isActive = value;
            }
        }

        public virtual bool Visible
        { 
            get
            {
                return base.Visibility == System.Windows.Visibility.Visible;
            }
            set
            {
                // Hiding uses Collapsed, so the control takes no layout space while hidden.
                if (value)
                    base.Visibility = System.Windows.Visibility.Visible;
                else
                    base.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The BodyObject setter and GetBounds read the size through these wrappers, so an override
        /// changes both.
        /// </summary>
        public virtual double getWidth
        { 
            get 
            {
                return base.Width;
            } 
            set
            {
                base.Width = value;
            }
        }

        public virtual double getHeight
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }

        /// <summary>
        /// The canvas offsets hold the body centre, so the drawn box reaches half the size either
        /// side of them.
        /// </summary>
        public Rect GetBounds()
        {
            double width = this.getWidth;
            double height = this.getHeight;
            // With Left 200, Top 100 and a 100 by 40 size, the box runs from (150, 80) to (250,
            // 120).
            Point ul = new Point(Convert.ToDouble(this.GetValue(Canvas.LeftProperty)) - width / 2, Convert.ToDouble(this.GetValue(Canvas.TopProperty)) - height / 2);
            Point lr = new Point(ul.X + width, ul.Y + height);

            return new Rect(ul, lr);

        }

    }
}
