/*
 * Switches the thread's UI culture and then reapplies a form's localized resources to the form,
 * its nested controls, the menu items of its menu strips and the items of its status strips.
 * SetLanguage has to run before LoadLanguage, because ApplyResources without a culture argument
 * reads the current UI culture when it looks up each value.
 */
using System;
using System.Linq;

namespace JKPLC_Programmer
{
    using System.ComponentModel;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;
    class MulitLanguage
    {
        private System.ComponentModel.ComponentResourceManager res;
        /// <summary>
        /// Only the UI culture follows lan; the formatting culture stays en-US, so number and date
        /// parsing does not change with the chosen language. An unknown culture name makes the
        /// CultureInfo constructor throw before the settings are saved.
        /// </summary>
        public void SetLanguage(String lan)
        {
            String culture_ui = "en-US";
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lan);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture_ui);
            Properties.Settings.Default.Save();
        }
        /// <summary>
        /// formType picks the resource set to read, and the "$this" key holds the form's own
        /// properties; a null form leaves everything unchanged.
        /// </summary>
        public void LoadLanguage(Form form, System.Type formType)
        {
            if (form != null)
            {
                ComponentResourceManager res = new ComponentResourceManager(formType);
                res.ApplyResources(form, "$this");
                LoadingLanguage(form, res);
            }
        }
        /// <summary>
        /// Each child control gets its resources under its Name and is then walked in turn, so
        /// nesting of any depth is covered; status strip items are applied one level deep only.
        /// </summary>
        public void LoadingLanguage(Control control, ComponentResourceManager resources)
        {
            if (control is System.Windows.Forms.MenuStrip)
            {
                resources.ApplyResources(control, control.Name);
                MenuStrip ctrl = (MenuStrip)control;
                if (ctrl.Items.Count > 0)
                {
                    // Only the menu items at this level are walked; a separator or other
                    // ToolStripItem is passed over.
                    foreach (ToolStripMenuItem Lv1 in ctrl.Items.OfType<ToolStripMenuItem>())
                    {
                        LoadingLanguage(Lv1, resources);
                    }
                }
            }

            if (control is System.Windows.Forms.StatusStrip)
            {
                resources.ApplyResources(control, control.Name);
                StatusStrip ctrl = (StatusStrip)control;
                foreach (ToolStripItem Lv1 in ctrl.Items)
                {
                    resources.ApplyResources(Lv1, Lv1.Name);
                }
            }
            foreach (Control ctrl in control.Controls)
            {
                resources.ApplyResources(ctrl, ctrl.Name);
                LoadingLanguage(ctrl, resources);
            }
        }
        /// <summary>
        /// A separate overload is needed because ToolStripMenuItem is not a Control; it recurses
        /// through submenus of any depth.
        /// </summary>
        public void LoadingLanguage(ToolStripMenuItem item, ComponentResourceManager resources)
        {
            if (item != null)
            {
                resources.ApplyResources(item, item.Name);
                if (item.DropDownItems.Count > 0)
                {
                    // Drop-down children are walked the same way, passing over a
                    // ToolStripSeparator in a submenu.
                    foreach (ToolStripMenuItem menu in item.DropDownItems.OfType<ToolStripMenuItem>())
                    {
                        LoadingLanguage(menu, resources);

                    }
                }
            }
        }


        public void ApplyResource(Control control)
        {
        }
    }
}
