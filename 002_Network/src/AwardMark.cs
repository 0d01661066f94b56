/*
 * Attaches a looping award effect to a block. Create instantiates the prefab, binds it to its
 * owner block and parents it at the block's award-mark anchor. It then sets sprite depth from the
 * owner, which has to come after SetOwnerBlock.
 */
using UnityEngine;


public class AwardMark : BlockAttachObject
{
    protected override void InitBlockAttachObject()
    {
        // The base setup collects the renderers first, and then the loop effect starts.
        base.InitBlockAttachObject();

        AnimationUtil.PlayAnimation( GetComponent< Animation >(), "Fx_BlockAward_Loop", WrapMode.Loop );
    }


    public static AwardMark Create( BlockBase OwnerBlock )
    {
        bool                    _IsLeft     = OwnerBlock.GetDB().IsLeftType;
        string                  _Path       = "AwardMark";
        GameObject              _Resource   = Singleton.Data.SingletonData< ResourceMgr >.Instance.Load< GameObject >( ResourceMgr.ResType.MAP_OBJ_BLOCK_ATTACH_OBJECT_PREFAB, _Path );
        GameObject              Object      = GameObject.Instantiate( _Resource ) as GameObject;
        AwardMark               TargetScript= Object.GetComponent< AwardMark >();

        TargetScript.SetOwnerBlock( OwnerBlock );
        Object.transform.SetParent( OwnerBlock.GetAttachPos( BlockBase.AttachPos.AWARDMARK ), false );

        TargetScript.ControlAllSpriteDepth();

        return TargetScript;
    }
}
