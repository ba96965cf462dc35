/*
 * Panel that shows one FilterGalleryControl per filtering-plugin category for the chosen filter
 * type, stacked in a scrolling ControlsList. LoadFilterCategories removes the old galleries and
 * builds new ones from the category lists that PluginsManager exposes. ApplyFilterToAll passes a
 * new bitmap to every gallery so it can redraw its thumbnails. A click in a gallery is raised
 * again as ImageFiltered and a double-click as FilterProgress, with this panel as the sender, so
 * subscribers only need to listen to the panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FilterGallery;
using Dranefen.Editor.Events;
using ZalbeTia;
using Dranefen.PluginServices;
using Dranefen.PluginsInterface.Filtering;

namespace FilterPanels
{
    [ToolboxItem(false)]
    internal sealed class FilterPanel : UserControl
    {
        /// <summary>
        /// Synchronized on the event accessors means each add and remove of a handler takes a lock
        /// on this panel instance.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<FilteringPluginEventArgs> ImageFiltered;

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<FilteringPluginEventArgs> FilterProgress;

        public FilterPanel()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.controlsList = new ControlsList();
            this.SuspendLayout();
            this.controlsList.AutoScroll = true;
            this.controlsList.Dock = DockStyle.Fill;
            this.controlsList.Location = new Point(0, 0);
            this.controlsList.MouseWheelOn = true;
            this.controlsList.Name = TextHelpers.DecodeBase64Text("YwBsAGkAcwB0AFAAbAB1AGcAaQBuAHMA");
            this.controlsList.Size = new Size(355, 150);
            this.controlsList.TabIndex = 1;
            this.controlsList.VerticalSpacing = 10;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.controlsList);
            this.Font = new Font(TextHelpers.DecodeBase64Text("VABhAGgAbwBtAGEA"), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 177);
            this.Name = TextHelpers.DecodeBase64Text("RgBpAGwAdABlAHIAaQBuAGcAUABsAHUAZwBpAG4AcwBOAGEAdgBpAGcAYQB0AG8AcgA=");
            this.Size = new Size(355, 150);
            this.ResumeLayout(false);
        }

        private void OnImageFiltered(object sender, FilteringPluginEventArgs e)
        {
            // Copying the delegate to a local first means a handler removed by another thread
            // between the null check and the call cannot cause a NullReferenceException.
            var eventHandler = this.ImageFiltered;
            if (eventHandler != null)
            {
                eventHandler(sender, e);
            }
        }

        private void OnFilterProgress(object sender, FilteringPluginEventArgs e)
        {
            var eventHandler = this.FilterProgress;
            if (eventHandler != null)
            {
                eventHandler(sender, e);
            }
        }

        public void ApplyFilter(FilterTypes filterType, Bitmap bitmap)
        {
            // Thumbnails are fixed at 64x64 here; LoadFilterCategories lets a caller pick another
            // size.
            this.LoadFilterCategories(filterType, bitmap, new Size(64, 64));
        }

        /// <summary>
        /// Old galleries are removed and disposed before the new ones are added. A
        /// filter type outside the three cases leaves list null, and the foreach then throws
        /// NullReferenceException.
        /// </summary>
        public void LoadFilterCategories(FilterTypes filterType, Bitmap bitmap, Size size)
        {
            // The children are copied out before Clear because, once Clear runs, the collection no
            // longer holds them, and they still need to be disposed.
            var oldControls = new Control[this.controlsList.Controls.Count];
            this.controlsList.Controls.CopyTo(oldControls, 0);
            this.controlsList.Controls.Clear();
            foreach (var oldControl in oldControls)
            {
                oldControl.Dispose();
            }

            System.Collections.Generic.List<string> list = null;
            switch (filterType)
            {
                case FilterTypes.Fix:
                    list = PluginsManager.FilteringPlugins.FixCategories;
                    break;
                case FilterTypes.Adjustment:
                    list = PluginsManager.FilteringPlugins.AdjustmentCategories;
                    break;
                case FilterTypes.Effect:
                    list = PluginsManager.FilteringPlugins.EffectCategories;
                    break;
            }

            // Galleries are added in the order of the category list, one per category string.
            foreach (var category in list)
            {
                this.AddFilterCategory(bitmap, filterType, category, size);
            }
        }

        public void ApplyFilterToAll(Bitmap bitmap)
        {
            // Each child is cast to FilterGalleryControl, which holds for the galleries that
            // AddFilterCategory adds; a child of any other type would throw InvalidCastException.
            foreach (object obj in this.controlsList.Controls)
            {
                var galleryControl = (FilterGalleryControl) obj;
                galleryControl.UpdateThumbnails(bitmap);
            }
        }

        private void AddFilterCategory(Bitmap bitmap, FilterTypes filterType, string category, Size size)
        {
            // ImageSize is set and both handlers are attached before PopulateFilters runs, so the
            // thumbnails are built at the requested size.
            var galleryControl = new FilterGalleryControl();
            galleryControl.ImageSize = size;
            galleryControl.PluginClicked += this.OnGalleryPluginClicked;
            galleryControl.PluginDoubleClicked += this.OnGalleryPluginDoubleClicked;
            galleryControl.PopulateFilters(filterType, category, bitmap);
            this.controlsList.Controls.Add(galleryControl);
        }

        private void OnGalleryPluginDoubleClicked(object sender, FilteringPluginEventArgs e)
        {
            // A double-click is passed on as FilterProgress, while a single click becomes
            // ImageFiltered; either way the original gallery sender is replaced by this panel.
            this.OnFilterProgress(this, e);
        }

        private void OnGalleryPluginClicked(object sender, FilteringPluginEventArgs e)
        {
            this.OnImageFiltered(this, e);
        }

        private IContainer components;

        private ControlsList controlsList;
    }
}
