/*
 * Always-on HUD window whose only setup, done in InitWindow, creates the tax bank money component
 * under its own transform.
 */
using UnityEngine;
using UnityEngine.UI;
using common.mineplex;
using common;

[AddComponentMenu("RenneRa/UIWindow/HUD/AlwaysOn")]
public class UI_Window_HUD_AlwaysOn : WindowInGame {
    protected UIComponent_HUD_AlwaysOnWindow_TaxBankMoney TaxBankMoney;

    public UI_Window_HUD_AlwaysOn() : base(RenneRa.Window.WindowID.HUD_ALWAYS_ON) {}

    protected override void InitWindow() {
        TaxBankMoney = UIComponent_HUD_AlwaysOnWindow_TaxBankMoney.CreateComponent(transform);
    }
}
