/*
 * Context menu entry; Items holds nested entries of the same type, so menus form a tree of any
 * depth.
 */
using System.Collections.Generic;

namespace APIServices.Models
{
    public class ContextMenuItem
    {
        /// <value>Menu item name.</value> 
        public string Text { get; set; }

       
        public string Icon { get; set; }

      
        public bool Separator { get; set; }

      
        public string CommandName { get; set; }

       
        public IEnumerable<ContextMenuItem> Items { get; set; }
    }

}
