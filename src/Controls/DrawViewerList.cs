/*
 * Hosts DrawViewer controls docked inside one panel and tracks which one is current. Add, remove
 * and reorder calls change the private list, then InvalidateViewer rebuilds the child controls
 * from it. Each viewer's Tag holds the DockStyle given to AddViewer, and the rebuild reads it
 * back. CheckedChanged events from the viewers move currentViewer to the newly checked viewer and
 * uncheck the previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TelveVik.Controls
{
    public class DrawViewerList : UserControl
    {
        private List<DrawViewer> viewers;

        private DrawViewer currentViewer;
        public DrawViewer CurrentViewer
        {
            get { return currentViewer; }
            set { currentViewer = value; }
        }

        public DrawViewerList()
        {
            InitializeComponent();

            viewers = new List<DrawViewer>();
        }

        public void InvalidateViewer()
        {
            // Clear only detaches controls, so the old splitters are disposed here; the rebuild
            // creates new ones.
            foreach (Splitter split in this.Controls.OfType<Splitter>().ToList())
                split.Dispose();
            this.Controls.Clear();

            // False sorts before true, so Fill viewers land first in Controls and are docked last
            // into the leftover space; the stable sort keeps other viewers in list order.
            foreach (var viewer in viewers.OrderBy(v => (DockStyle)v.Tag != DockStyle.Fill))
            {
                DockStyle style = (DockStyle)viewer.Tag;
                // Each non-Fill viewer gets a splitter with the same dock, added just before it so
                // the splitter sits on the viewer's inner edge.
                if (style != DockStyle.Fill)
                {
                    Splitter split = new Splitter();
                    split.Dock = style;
                    this.Controls.Add(split);
                }

                this.Controls.Add(viewer);
            }
        }

        public void AddViewer(DrawViewer viewer, DockStyle dock)
        {
            // A viewer with DockStyle.None is ignored entirely: it is not listed, tagged or
            // subscribed.
            if (dock == DockStyle.None)
            {
                return;
            }

            viewer.Dock = dock;
            viewer.Tag = dock;
            viewer.CheckedChanged += new DrawViewer.CheckedChangedEventHandler(this.ondrawview_CheckedChanged);
            viewers.Add(viewer);

            InvalidateViewer();
        }

        public void RemoveViewer(DrawViewer viewer)
        {
            viewers.Remove(viewer);

            if (currentViewer == viewer)
            {
                CurrentViewer = null;
            }

            // When the current viewer was removed, the first remaining viewer becomes current and
            // is checked.
            if (viewers.Count > 0 && CurrentViewer == null)
            {
                CurrentViewer = viewers[0];
                CurrentViewer.Checked = true;
            }

            InvalidateViewer();
        }

        public void RemoveAllViewer()
        {
            viewers.Clear();
            CurrentViewer = null;
            InvalidateViewer();
        }

        /// <summary>
        /// Swaps the two viewers' positions; if either is not in the list, IndexOf gives -1 and the
        /// indexer throws.
        /// </summary>
        public void ChangeViewerIndex(DrawViewer sourceViewer, DrawViewer targetViewer)
        {
            int index = viewers.IndexOf(sourceViewer);
            int aimIndex = viewers.IndexOf(targetViewer);

            viewers[index] = targetViewer;
            viewers[aimIndex] = sourceViewer;

            InvalidateViewer();
        }

        /// <summary>
        /// With three viewers, a viewer at index 1 and moveStep 5, the index becomes 6 and is
        /// clamped to 2; after Remove, inserting at 2 appends it at the end.
        /// </summary>
        public void ChangeViewerIndex(DrawViewer sourceViewer, int moveStep)
        {
            int index = viewers.IndexOf(sourceViewer);
            index += moveStep;

            if (index > viewers.Count - 1)
            {
                index = viewers.Count - 1;
            }

            if (index < 0)
            {
                index = 0;
            }

            viewers.Remove(sourceViewer);
            viewers.Insert(index, sourceViewer);

            InvalidateViewer();
        }

        /// <summary>
        /// If the current viewer itself is unchecked, the first test fails and it stays current.
        /// </summary>
        private void ondrawview_CheckedChanged(object sender)
        {
            DrawViewer viewer = (DrawViewer)sender;

            if (currentViewer != null && currentViewer != viewer)
            {
                currentViewer.Checked = false;
                currentViewer = null;
            }

            if (viewer.Checked)
            {
                CurrentViewer = viewer;
            }
        }

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "DrawViewerList";
            this.Size = new System.Drawing.Size(830, 414);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
