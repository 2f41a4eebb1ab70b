/*
 * Builds the menu scene under one canvas: the menu manager, a login manager wired to the jail-card
 * and balance labels and to the Instruction panel with its message, the spin wheel with its reward
 * label, and the ad manager. Each button's listener calls into one of those components.
 */
using MainMaintains;
using UnityEngine;
using UnityEngine.UI;


namespace GameHost
{
    /// <summary>Scene 1, the menu. Buttons: PlayOnline, PlaySolo, WatchAd, and OK on the Instruction panel.</summary>
    public static class MenuScene
    {
        public static void Build()
        {
            GameObject canvas = Make.Obj("MenuCanvas");
            Make.With<MainMenuScense>(Make.Obj("MenuManager", canvas));

            // Made as a panel, so show lists it while it is active.
            GameObject instruct = Make.Panel("Instruction", canvas);
            Login login = Make.With<Login>(Make.Obj("LoginManager", canvas));
            login.noofjailtxt = Make.Label("JailCards", canvas);
            login.balane = Make.Label("Balance", canvas);
            login.instructpanel = instruct;
            login.msge = Make.Label("InstructionMessage", instruct);
            Make.Btn("OK", instruct, login.disableInstruct);
            Make.Btn("PlayOnline", canvas, login.StartGameInit);
            Make.Btn("PlaySolo", canvas, login.PlaySoloGame);

            SpinWheel wheel = Make.With<SpinWheel>(Make.Obj("wheelSprite", canvas));
            wheel.rolltxt = Make.Label("RewardRolls", canvas);
            Adcolonyads ads = Make.With<Adcolonyads>(Make.Obj("AdManager", canvas));
            Make.Btn("WatchAd", canvas, ads.Adplay);
        }
    }
}
