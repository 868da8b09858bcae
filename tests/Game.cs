using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the start's scenes, with a score folder of the tests' own, and runs frames of the stand-in
static class Game
{
    public static void Load(int index)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Time.timeScale = 1f;
        manager.gameIsPaused = false;
        manager.inventoryActive = false;
        gameData.playerSprite = null;
        Input.Hold(new KeyCode[0]);
        Input.mousePosition = new Vector3(400f, 300f, 0f);
        Engine.BuildScene = SceneBuilder.Build;
        Engine.Load(index);
    }

    public static void Run(int frames, params KeyCode[] keys)
    {
        Input.Hold(keys);
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    public static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    public static int Index(Sprite sprite) => int.Parse(sprite.name.Substring(0, 2));
}
