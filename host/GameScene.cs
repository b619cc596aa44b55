using UnityEngine;

/// <summary>
/// Builds in code the scene that the scripts look up by tag, in place of the scene Unity would load.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        Engine.Objects.Clear();

        GameObject view = new GameObject("Main Camera") { tag = "MainCamera" };
        view.transform.position = new Vector3(0, 10, 0);
        view.AddComponent<Camera>();

        // The prefab: a template that only its copies bring into play.
        GameObject crystal = new GameObject("Crystal", false);
        crystal.AddComponent<Light>().intensity = 0.25f;
        crystal.AddComponent<MeshRenderer>().materials = Materials("idle");
        crystal.AddComponent<Collider>().radius = 0.05f;
        crystal.AddComponent<ObjectRotator>();

        // Create_Crystals first: the others read its crystal_list when they start.
        GameObject control = new GameObject("CrystalControl") { tag = "CrystalControl" };
        control.AddComponent<Create_Crystals>().Crystal = crystal;
        control.AddComponent<OrderRandomized>();
        SequenceFlasher flasher = control.AddComponent<SequenceFlasher>();
        flasher.ActiveMaterials = Materials("lit");
        flasher.ActiveMaterialsRed = Materials("red");
        flasher.ActiveMaterialsOff = Materials("off");
        flasher.enabled = false;
        SequenceChecker checker = control.AddComponent<SequenceChecker>();
        checker.HitOK = control.AddComponent<AudioSource>();
        checker.HitOK.name = "HitOK";
        checker.HitFail = control.AddComponent<AudioSource>();
        checker.HitFail.name = "HitFail";
        checker.MaterialList = Materials("hit");
        checker.enabled = false;
        // A new game begins with the countdown.
        control.AddComponent<StartDelay>();
        control.AddComponent<MouseWait>().enabled = false;

        GameObject timer = new GameObject("LevelTimer") { tag = "LevelTimer" };
        timer.AddComponent<LevelTimer>().enabled = false;
        timer.AddComponent<ScoreCounter>();
        timer.AddComponent<UnityEngine.UI.Text>();

        GameObject bar = new GameObject("TimeBar") { tag = "TimeBar" };
        bar.AddComponent<RectTransform>().sizeDelta = new Vector2(980, 17);

        GameObject gameOver = new GameObject("GameOver") { tag = "GameOver" };
        UnityEngine.UI.Text gameOverText = gameOver.AddComponent<UnityEngine.UI.Text>();
        gameOverText.text = "Game over";
        gameOverText.enabled = false;

        // On the ground, the pointer touches a crystal 0.25 above it within about 0.17 across.
        GameObject pointer = new GameObject("MousePointer") { tag = "MousePointer" };
        pointer.AddComponent<MousePointFollow>();
        pointer.AddComponent<Collider>().radius = 0.25f;
        pointer.AddComponent<ColliderScript>();
    }

    // Blank placeholders that differ only by name.
    static Material[] Materials(string name)
    {
        return new[] { new Material { name = name } };
    }
}
