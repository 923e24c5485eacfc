// The template game's menu scenes: MainMenu and ModeSelection with UI_Manager, and LevelSelection with
// the level browser (UI_LevelManager_Templete2) and the level grid (UI_LevelManager_Templete3).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Both menus are just a root and a hidden exit dialog. The root name is the only thing that
    /// tells them apart.
    /// </summary>
    static void TemplateMenu(bool modeSelection)
    {
        var canvas = Obj(modeSelection ? "ModeSelection" : "MainMenu");
        Add<UI_Manager>(canvas, "exitDialog", Obj("ExitDialog", canvas, false));
    }

    /// <summary>
    /// Builds two level pickers side by side, a browser and a grid. Each has a display image that
    /// starts on level1, with a lock image as the display's child.
    /// </summary>
    static void TemplateLevels()
    {
        var canvas = Obj("LevelSelection");
        var browser = Obj("LevelBrowser", canvas);
        var display = Obj("Level_Image_Display", browser);
        Add<Image>(display, "sprite", new Sprite("level1"));
        // The browser's lock image is explicitly marked enabled. The grid's lock image keeps its
        // default.
        Add<Image>(Obj("Level_Locked", display), "enabled", true);
        Add<UI_LevelManager_Templete2>(browser, "lockedDialog", Obj("BrowserLocked", browser, false),
            "Level_Image_Display", display, "NormalImages", Sprites("level", 10));
        var grid = Obj("LevelGrid", canvas);
        var gridDisplay = Obj("GridDisplay", grid);
        Add<Image>(gridDisplay, "sprite", new Sprite("level1"));
        Add<Image>(Obj("GridDisplayLock", gridDisplay));
        var buttons = GridButtons(grid, "Level", "level", 10);
        Add<UI_LevelManager_Templete3>(grid, "lockedDialog", Obj("GridLocked", grid, false), "Level_Image_Display", gridDisplay,
            "Level_Obj_Text", Label("GridObjective", grid).gameObject, "NormalImages", Sprites("level", 10), "levelNumbers", buttons);
    }
}
