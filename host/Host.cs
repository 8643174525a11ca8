/*
 * Drives the app from the console. Build makes the scene, and Engine.Fill supplies the serialized
 * fields. Main then hands each input line to Do until input ends or Application.quit is set. After
 * every command Do runs frames until no coroutine is pending, so web requests finish before the
 * next line is read.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
    public static void Main()
    {
        Build();
        for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
        {
            Do(line);
        }
    }

    public static void Build()
    {
        GameObject scene = new GameObject("GameController");
        // Arguments are evaluated left to right, so GameController is added before the components
        // whose Awake reads GameController.Instance.
        Engine.Fill(scene.AddComponent<GameController>(), scene.AddComponent<ScreenHandler>(), scene.AddComponent<UIController>(), scene.AddComponent<APIhandler>(), new GameObject("Loader").AddComponent<Loader>(), new GameObject("ErrorManager").AddComponent<ErrorManager>(), new GameObject("MovieInformation").AddComponent<MovieInformation>(), new GameObject("SeriesInformation").AddComponent<SeriesInformation>());
        foreach (TypeOfChannels type in Enum.GetValues<TypeOfChannels>())
        {
            GameObject view = new GameObject(type.ToString());
            view.transform.SetParent(Engine.Find("DashBoard").transform);
            // DashBoard is the child Fill made for ScreenHandler's field of that name. Awake only
            // subscribes, so typeOfChannels can still be set after AddComponent.
            view.AddComponent<frame8.ScrollRectItemsAdapter.IPTVScroolView_MovieCategory>().typeOfChannels = type;
        }
        UIController ui = GameController.Instance.UIControllerInstance;
        // Fill neither recurses into UI types nor fills arrays, so the toggle's graphic and the
        // two sprites are set here.
        ui.toggleCheckbox.targetGraphic = ui.toggleCheckbox.gameObject.AddComponent<Image>();
        ui.check_uncheck = new Sprite[] { new Sprite { name = "check" }, new Sprite { name = "uncheck" } };
        foreach (InputField box in new InputField[] { ui.channelSearchBox, ui.movieSearchBox })
        {
            box.gameObject.SetActive(false);
            box.gameObject.AddComponent<OnFocushandler>();
        }
        GameObject prefabs = new GameObject("Prefabs");
        // Under an inactive parent the prefabs are skipped by Click and Engine.Find(Type), while
        // Instantiate still copies their Button and Text.
        prefabs.SetActive(false);
        Engine.Find("UserTilePrefab").AddComponent<Button>().transform.SetParent(prefabs.transform);
        Engine.Find("ItemPrefab").AddComponent<Text>().transform.SetParent(prefabs.transform);
        GameController.Instance.umpPlayerObj_Mov.AddComponent<UniversalMediaPlayer>();
        Engine.Run();
    }

    public static void Do(string line)
    {
        string[] words = line.Split(' ');
        string[] name = words[0].Split('.');
        // Only click uses this: "click Drama right" sends a right click to the tile labelled
        // Drama, which a Button ignores.
        bool right = words[^1] == "right";
        if (name[0] == "type")
        {
            Engine.Find(words[1]).GetComponent<InputField>().text = string.Join(" ", words[2..]);
        }
        else if (name[0] == "toggle")
        {
            Toggle toggle = Engine.Find(words[1]).GetComponent<Toggle>();
            toggle.isOn = !toggle.isOn;
        }
        else if (name[0] == "click")
        {
            Click(string.Join(" ", words[1..(right ? ^1 : ^0)]), new PointerEventData { button = right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left });
        }
        else if (name[0] == "key")
        {
            Input.pressed = Enum.Parse<KeyCode>(words[1]);
        }
        else
        {
            Type type = Type.GetType(name[0]);
            // The remaining words become string arguments, so "ScreenHandler.OpenLoginPanel" calls
            // that parameterless method on the first active ScreenHandler.
            type.GetMethod(name[1], Array.ConvertAll(words[1..], word => typeof(string))).Invoke(Engine.Find(type), words[1..]);
        }
        Engine.Run();
    }

    static void Click(string text, PointerEventData click)
    {
        // Iterates a copy because clicks can add or destroy objects. The first active object whose
        // Text matches sends the click to itself or to its nearest ancestor that handles clicks.
        foreach (GameObject shown in Engine.objects.ToArray())
        {
            Transform tile = shown.transform;
            while (tile != null && tile.GetComponent<IPointerClickHandler>() == null)
            {
                tile = tile.parent;
            }
            if (tile != null && shown.activeInHierarchy && shown.GetComponent<Text>()?.text == text)
            {
                tile.GetComponent<IPointerClickHandler>().OnPointerClick(click);
                return;
            }
        }
    }
}
