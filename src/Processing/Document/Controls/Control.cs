/*
 * Builds a tree of layout controls that render into iText block elements. Each Control owns a
 * ControlCollection of children, and the collection sets Parent, so width, page, style and data
 * source are found by walking up the Parent chain to a control that supplies them. PreRender and
 * Render each recurse into children in the order they were added. AddElement passes each produced
 * element upward until an ancestor overrides it to collect the element. Changes to a collection
 * are refused once the owning document reports it has been rendered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using iText.Layout.Element;

namespace CALRIBEX.LANVARO.Processing.Document.Controls
{
    public class Control
    {
        object _dataSource;
        ControlCollection _controls;

        /// <summary>
        /// Walks up from this control, itself included, to the nearest control that implements
        /// IStyleContainer and returns its Style; returns null when no such control is found.
        /// </summary>
        protected ElementStyle GetStyle()
        {
            Control control = this;

            while (control != null && !(control is IStyleContainer))
            {
                control = control.Parent;
            }

            if (control != null)
            {
                return (control as IStyleContainer).Style;
            }

            return null;
        }

        /// <summary>
        /// The base width properties and AddElement defer to Parent, so they need a Parent unless a
        /// subclass overrides them; StylableControl replaces the widths with values taken from its
        /// style.
        /// </summary>
        public virtual float ContentWidth
        {
            get
            {
                return Parent.ContentWidth;
            }
        }

        public virtual float AvailableWidth
        {
            get
            {
                return Parent.AvailableWidth;
            }
        }

        /// <summary>
        /// The element climbs parent by parent until an override, such as StylableControl's, adds
        /// it to that control's own cell.
        /// </summary>
        protected virtual void AddElement(IBlockElement element)
        {
            Parent.AddElement(element);
        }
        /// <summary>
        /// Does nothing while the control is not attached to a page that has a document; throws
        /// once that document has been rendered.
        /// </summary>
        protected void CheckRenderStateAndThrow()
        {
            if(Page != null && Page.Document != null)
            {
                if(Page.Document.IsRendered)
                {
                    throw new PageAlreadyRenderedException();
                }
            }
        }

        public Control()
        {
            _controls = new ControlCollection(this);
        }

        public Control Parent
        {
            get;
            internal set;
        }

        /// <summary>
        /// A null own value means inherit: the getter returns the nearest ancestor's value, and
        /// setting null resumes inheritance.
        /// </summary>
        public object DataSource
        {
            get
            {
                if (_dataSource == null && Parent != null)
                {
                    return Parent.DataSource;
                }

                return _dataSource;
            }

            set
            {
                _dataSource = value;
            }
        }

        /// <summary>
        /// Reads through Page, so the control must be attached to a page.
        /// </summary>
        public Document Document
        {
            get
            {
                return Page.Document;
            }
        }

        /// <summary>
        /// Returns null at a root with no Parent; otherwise the answer comes from whichever
        /// ancestor overrides this property.
        /// </summary>
        public virtual DocumentPage Page
        {
            get
            {
                if (Parent == null)
                {
                    return null;
                }
                else
                {
                    return Parent.Page;
                }
            }
        }

        public virtual ControlCollection Controls
        {
            get
            {
                return _controls;
            }
        }

        protected void RenderChildren()
        {
            foreach (var control in this.Controls)
            {
                control.Render();
            }
        }

        protected void PreRenderChildren()
        {
            foreach (var control in this.Controls)
            {
                control.PreRender();
            }
        }

        /// <summary>
        /// Both passes visit children in the order they were added to Controls.
        /// </summary>
        protected virtual void PreRender()
        {
            PreRenderChildren();
        }

        protected virtual void Render()
        {
            RenderChildren();
        }

        protected virtual void OnControlAdded()
        {

        }

        /// <summary>
        /// Lets ControlCollection call the protected hook; it runs only after Parent has been set.
        /// </summary>
        internal void OnControlAddedInternal()
        {
            OnControlAdded();
        }
    }

    /// <summary>
    /// Thrown by ControlCollection when its owner implements IReadOnlyControlContainer; the message
    /// names that owner's type.
    /// </summary>
    public class CannotAddControlsToControlException : RenderingException
    {
        Type _controlType;

        public CannotAddControlsToControlException(Type controlType)
        {
            this._controlType = controlType;
        }

        public override string Message
        {
            get
            {
                return String.Format("The Controls property for control of type '{0}' is read-only. Don't add or remove controls using Controls.Add or Controls.Remove for this type of control.", this._controlType);
            }
        }
    }

    /// <summary>
    /// The child list of one owner control; Add and Remove keep each child's Parent in step with
    /// the list.
    /// </summary>
    public class ControlCollection : IEnumerable<Control>
    {
        Control _owner;
        protected Control Owner { get { return _owner; } }

        List<Control> _controls = new List<Control>();

        public ControlCollection(Control owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Refuses changes once the owner's document is rendered, and always refuses them for
        /// owners marked IReadOnlyControlContainer.
        /// </summary>
        protected void CheckCanMutateAndThrow()
        {
            if (_owner.Page != null && _owner.Page.Document != null)
            {
                if (_owner.Page.Document.IsRendered)
                {
                    throw new PageAlreadyRenderedException();
                }
            }
            if (Owner is IReadOnlyControlContainer)
            {
                throw new CannotAddControlsToControlException(Owner.GetType());
            }
        }

        /// <summary>
        /// Prevents cycles by walking from the owner up through its ancestors and throwing if item
        /// is the owner or one of them. Example: with A containing B, B.Controls.Add(A) visits B,
        /// then A, and throws.
        /// </summary>
        protected void CheckHierarchyAndThrow(Control item)
        {
            Control control = _owner;
            while (control != null)
            {
                if (control == item)
                {
                    throw new System.Exception("Control is same as parent. Please check your code.");
                }
                control = control.Parent;
            }
        }

        /// <summary>
        /// Removing also detaches the control by clearing its Parent.
        /// </summary>
        public virtual void Remove(Control control)
        {
            CheckCanMutateAndThrow();
            _controls.Remove(control);
            control.Parent = null;
        }
        public virtual void Add(Control control)
        {
            CheckCanMutateAndThrow();
            CheckHierarchyAndThrow(control);

            // A null control passes the hierarchy check, since no ancestor equals null, and is
            // then ignored here.
            if (control == null)
            {
                return;
            }

            // Detaches from the old parent first, which also runs that collection's mutation
            // checks; adding a control to its current parent moves it to the end of the list.
            if (control.Parent != null)
            {

                control.Parent.Controls.Remove(control);
            }
            // Parent is set before the hook runs, so OnControlAdded can already walk up to the
            // page and style.
            _controls.Add(control);
            control.Parent = _owner;
            control.OnControlAddedInternal();
        }

        public IEnumerator<Control> GetEnumerator()
        {
            return _controls.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _controls.GetEnumerator();
        }
    }
}
