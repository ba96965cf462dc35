namespace ZalbeTia
{
    public delegate void GraphicTreeViewEventHandler(object sender, GraphicTreeViewEventArgs e);

    public delegate void GraphicTreeViewCancelEventHandler(object sender, GraphicTreeViewCancelEventArgs e);

    public delegate void GraphicTreeDrawNodeEventHandler(object sender, GraphicTreeDrawNodeEventArgs e);

    public delegate void GraphicTreeNodeMouseClickEventHandler(object sender, GraphicTreeNodeMouseClickEventArgs e);

    public delegate void GraphicTreeNodeMouseHoverEventHandler(object sender, GraphicTreeNodeMouseHoverEventArgs e);
}
