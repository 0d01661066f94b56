/*
 * A loading window with escape enabled. On init it links its UILinker components and then runs the
 * base window init. SetData stores 30 in DelayTime.
 */
using UnityEngine;
using RenneRa.Window;

[AddComponentMenu("RenneRa/UIWindow/Main/Loading")]
public class UI_Window_Main_Loading : WindowOutGame 
{
    #region Constant Value
    #endregion

    #region Inspecter Variable
    #endregion

    #region Const / Base Variable

    // Components
    protected UILinker Linker;

    // Custom class

    // Variable
    protected float DelayTime;
    #endregion

    public UI_Window_Main_Loading()
        : base(WindowID.MAIN_WINDOW_LOADING, true)
    {
    }

    protected override void InitWindow()
    {
        // Linker
        Linker = base.GetComponent<UILinker>();
        Linker.LinkAllComponent();
        base.InitWindow();
    }

    private void Update()
    {
    }

    public void SetData()
    {
        DelayTime = 30f;
    }
}
