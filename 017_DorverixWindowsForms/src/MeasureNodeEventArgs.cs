/*
 * Carries the inputs for measuring one tree node: the drawing surface, the node, its design and
 * its draw state. All of these are read-only except NodeWidth, which starts at the constructor
 * value and which a handler may overwrite with the width it measured.
 */
using System;
using System.Drawing;
using System.Windows.Forms; 

namespace Dorverix.Windows.Forms { 
	public class MeasureNodeEventArgs : EventArgs { 
		private Graphics _graphics; 
		private TreeNode _node; 
		private int _nodeWidth; 
		private Skin.DrawItemDesign _design;
		private TreeNodeStates _state; 

		public Graphics Graphics { 
			get { return _graphics; } 
		} 
		public TreeNode Node { 
			get { return _node; } 
		} 
		public int NodeWidth { 
			get { return _nodeWidth; } 
			set { _nodeWidth = value; } 
		} 
		public Skin.DrawItemDesign Design { 
			get { return _design; } 
		} 
		public TreeNodeStates State { 
			get { return _state; } 
		} 

		public MeasureNodeEventArgs(
			Graphics graphics, 
			TreeNode node, 
			int nodeWidth,
			Skin.DrawItemDesign design, 
			TreeNodeStates state) { 
			_graphics = graphics; 
			_node = node; 
			_nodeWidth = nodeWidth; 
			_design = design; 
			_state = state; 
		} 
	} 
}
