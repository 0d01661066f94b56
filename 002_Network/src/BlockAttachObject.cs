/*
 * Base for objects stuck onto a block. Awake gathers the depth-controlled renderers and hands the
 * same set to a color controller. SetOwnerBlock registers the object with the block, and OnDestroy
 * unregisters it. Sprite depth follows the owner's configured base depth.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlockAttachObject : DepthController
{
    protected BlockBase         Owner;
    public    ColorDownController ColorController = new ColorDownController();


    private void Awake()
    {
        InitBlockAttachObject();
    }


    public void OnDestroy()
    {
        Owner.RemoveBlockAttachObject( this );
    }


    public void SetOwnerBlock( BlockBase Onwer )
    {
        this.Owner          = Onwer;
        this.Owner.AddBlockAttachObject( this );
    }


    protected virtual void InitBlockAttachObject()
    {
        // Depth renderers must be gathered first because the color registration reads that list.
        SetupAllDepthControlRenderers();
        RegistToColorControlRenderers();
    }


    protected void RegistToColorControlRenderers()
    {
        List< Renderer >        _Renderers  = new List< Renderer >();
        for( int i = 0; i < DepthControlRenderers.Count; ++i )
        {
            _Renderers.Add( DepthControlRenderers[ i ].renderer );
        }

        ColorController.RegistAllTargetRenderers( _Renderers );
    }


    public void ControlAllSpriteDepth()
    {
        ControlAllRendererDepth( Owner.GetDB().BlockBaseDepth );
    }
}
