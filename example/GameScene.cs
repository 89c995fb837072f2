// Unity's part, done in Unity by the engine from a scene file: builds the scene the scripts expect, sets each
// object's fields, activates it (Awake, OnEnable) and runs frames of input. The example and the tests use it.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.UI;

public class GameScene
{
    /// <summary>
    /// Index of the layer that World puts every clickable thing on; the inventory receives it as
    /// the mask 1 &lt;&lt; 6 = 64, and Physics2D.Raycast tests that mask against each collider's
    /// layer.
    /// </summary>
    public const int ItemLayer = 6;
    readonly GameObject root;
    /// <summary>
    /// Ordered pairs of colliders already reported as touching, so each pair fires OnTriggerEnter2D
    /// once until the two separate.
    /// </summary>
    readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

    public Camera mainCam;
    public GameManager game;
    public InventoryManager inventory;
    public QuestManager quests;
    public Player player;
    public ItemInfo baseClothes, hellmet, mopHead, generalHead, woman;
    public ClickEventer[] pickups; // Hellmet, MopHead, glasses, woman
    public Event_Quest general, koopa, toilet;
    public Animator generalAnimator;
    public CountEventer questCounter;
    public TimeLinePlayer cutscene;
    public Tel tel;

    public GameScene()
    {
        // Roots are destroyed from a snapshot array, and Destroy takes their children along, so
        // nothing from an earlier GameScene stays live or counts in later finds.
        foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
        {
            if (go.transform.parent == null)
            {
                Object.Destroy(go); // the last scene goes, as when Unity loads another
            }
        }
        root = new GameObject("Scene");
        // The root stays inactive while the scene is built, so no Awake or OnEnable runs until
        // every field below is set; the constructor's last step turns it on.
        root.SetActive(false);
        var canvas = Make("Canvas", root.transform, 0, 0, 1, 1).transform;
        var prefabs = Make("Prefabs", root.transform);
        // Templates live under an inactive parent, so they never wake, and finds, raycasts and the
        // pointer check all skip them.
        prefabs.SetActive(false);
        // Its OnEnable sets EventSystem.current, which ClickSlot and the program's pointer events
        // use.
        Make("EventSystem", root.transform).AddComponent<EventSystem>();

        var tip = Make("Tooltip", canvas, 0, 0, 200, 100).AddComponent<TooltipPopup>();
        tip.pivotTran = (RectTransform)Make("Pivot", tip.transform, 0, 0, 200, 100).transform;
        tip.nameText = Make("Name", tip.pivotTran, 0, 0, 200, 20).AddComponent<Text>();
        tip.contentText = Make("Content", tip.pivotTran, 0, 0, 200, 80).AddComponent<Text>();
        // The tooltip's texts take no raycasts, so a visible tooltip does not make the pointer
        // count as over the UI.
        tip.nameText.raycastTarget = tip.contentText.raycastTarget = false;
        game = Make("GameManager", root.transform).AddComponent<GameManager>();
        game.tooltipPopup = tip;

        baseClothes = Item("Normal", ItemKind.C_Nomarl, ItemType.Clothes, "평범한 옷");
        hellmet = Item("Hellmet", ItemKind.Hellmet, ItemType.Item, "낡은 헬멧");
        mopHead = Item("MopHead", ItemKind.MopHead, ItemType.Item, "대걸레 머리");
        generalHead = Item("GeneralHead", ItemKind.GeneralHead, ItemType.Item, "장군님의 머리");
        var glasses = Item("Glasses", ItemKind.C_Glasses, ItemType.Clothes, "두꺼운 안경");
        woman = Item("Woman", ItemKind.C_Woman, ItemType.Clothes, "여자 옷");

        var manager = Make("InventoryManager", root.transform);
        inventory = manager.AddComponent<InventoryManager>();
        inventory.audioSource = manager.AddComponent<AudioSource>();
        inventory.uiClickClip = new AudioClip { name = "uiClick" };
        inventory.objClickClip = new AudioClip { name = "objClick" };
        inventory.itemLayer = 1 << ItemLayer;
        inventory.uiCam = Make("UICamera", root.transform).AddComponent<Camera>();
        // The slot template's graphics take raycasts, so slots copied from it count as UI under
        // the pointer; the select slot's graphics do not, so it never counts.
        inventory.uiSlotPrefab = Slot("InvenSlot", prefabs.transform, true);
        inventory.uiSelectSlot = Slot("SelectSlot", canvas, false);
        inventory.invenParent = new InvenParent();
        inventory.clothesParent = new InvenParent();
        inventory.uiInvenPopup = Panel("Inventory", canvas, -200).AddComponent<InvenUI_Parent>();
        inventory.uiClothesPopup = Panel("Wardrobe", canvas, -300).AddComponent<InvenUI_Parent>();
        inventory.wallToilet = Make("WallToilet", root.transform, 4, 2);
        inventory.wallCook = Make("WallCook", root.transform, 8, 2);
        inventory.wallHide = Make("WallHide", root.transform, 12, 2);
        inventory.baseClothes = baseClothes;
        inventory.AllItem = new[] { baseClothes, hellmet, mopHead, generalHead, glasses, woman };
        // Pickups sit on y = 0 at x = 2 + 2i, which puts Hellmet at 2, MopHead at 4, glasses at 6
        // and woman at 8.
        pickups = new[] { hellmet, mopHead, glasses, woman }.Select((item, i) => PickUp(item, 2 + 2 * i)).ToArray();

        var playerObj = Make("Player", root.transform);
        playerObj.tag = "Player";
        // This is a 1×1 box at the origin, and Frame's overlap test counts it as touching another
        // 1×1 box when both centres are within 1 unit on each axis.
        playerObj.AddComponent<Collider2D>();
        player = playerObj.AddComponent<Player>();
        // All outfit objects start active, so until something switches them the first active one
        // is Normal.
        player.clothes = new[] { "Normal", "Guard", "Chef", "Woman", "Glasses" }.Select(n => Make(n, playerObj.transform)).ToArray();
        var cam = Make("Main Camera", root.transform);
        cam.tag = "MainCamera";
        // ScreenToWorldPoint adds the camera's position, so with the camera at z = −10, ClickWorld
        // subtracts that position to turn a world point into a screen point.
        cam.transform.position = new Vector3(0, 0, -10);
        mainCam = cam.AddComponent<Camera>();
        var follow = cam.AddComponent<CameraFollow>();
        // target and smoothing are set by reflection as non-public instance fields; if
        // CameraFollow lacks one, GetField gives null and SetValue throws.
        SetField(follow, "target", playerObj.transform);
        SetField(follow, "smoothing", 0.5f);

        // 장군: 장군 머리를 주면 성공, 애니메이션 이벤트로 퀘스트 끝
        general = Character("General", QuestKind.General, "장군님께 머리를 찾아드리자", 0);
        generalAnimator = general.gameObject.AddComponent<Animator>();
        var generalAnimEventer = general.gameObject.AddComponent<AnimetorEventer>();
        generalAnimEventer.eventList.Add(new AnimetorEventer.EventInfo { eventTag = "QuestEnd", eventCall = On(general.questEnd) });
        // Listeners run in the order given: first the slot use, then the inventory redraw, then
        // the Success trigger.
        general.successEvent = On(inventory.selectSlotUse, inventory.uiInvenPopup.uiUpdate, () => generalAnimEventer.triggerCall("Success"));

        // 쿠파: 안경을 쓰면 성공, 컷신이 켜지면 카운트로 퀘스트 끝
        koopa = Character("Koopa", QuestKind.Koopa, "안경을 쓰고 쿠파에게 말을 걸자", 2);
        var cutsceneObj = Make("Cutscene", root.transform);
        // The cutscene starts inactive, so its EnableEventer fires only when something turns the
        // object on, not when the root wakes.
        cutsceneObj.SetActive(false);
        cutsceneObj.AddComponent<PlayableDirector>();
        cutscene = cutsceneObj.AddComponent<TimeLinePlayer>();
        questCounter = Make("QuestCounter", root.transform).AddComponent<CountEventer>();
        questCounter.eventList.Add(new CountEventer.EventInfo { count = 1, eventCall = On(koopa.questEnd) });
        cutsceneObj.AddComponent<EnableEventer>().enableEvent = On(questCounter.eventCall);
        koopa.successEvent = On(cutscene.Play);

        // 여자 화장실: 여자 옷을 입으면 열림
        toilet = Character("Toilet", QuestKind.ManWoman, "여자 화장실에 들어가자", 4);
        toilet.questNum = 1;
        toilet.successEvent = On(toilet.questEnd);
        inventory.toiletClick = new[] { toilet.GetComponent<ClickEventer>() };

        quests = Make("QuestManager", root.transform).AddComponent<QuestManager>();
        // The board lists quests in this order, and the program prints them in the same order.
        quests.questList = new List<QuestInfo> { general.questInfo, koopa.questInfo, toilet.questInfo };
        quests.uiQuestParent = Make("QuestBoard", canvas, -300, 200, 200, 300).AddComponent<QuestUI_Parent>();
        var questSlot = Make("QuestSlot", prefabs.transform, -300, 300, 200, 60);
        quests.uiQuestSlotPrefab = questSlot.AddComponent<QuestUI_Slot>();
        quests.uiQuestSlotPrefab.board = questSlot.AddComponent<Image>();
        quests.uiQuestSlotPrefab.icon = Make("Icon", questSlot.transform, -300, 300, 50, 50).AddComponent<Image>();
        quests.uiQuestSlotPrefab.nameText = Make("Name", questSlot.transform, -250, 300, 150, 50).AddComponent<Text>();

        var telObj = Make("Tel", root.transform, -5, 0);
        telObj.AddComponent<Collider2D>();
        tel = telObj.AddComponent<Tel>();
        Make("Exit", telObj.transform, -20, 5);

        // Activation goes through each object's components in order, Awake then OnEnable, and then
        // through its active children; Prefabs and Cutscene stay asleep.
        root.SetActive(true);
    }

    // one frame: Update and FixedUpdate on every active object, then the triggers of boxes that came to touch
    // and the General's success animation, which ends in the animation event "QuestEnd"
    public void Frame(Vector3 mouse, int button = -1)
    {
        Input.mousePosition = mouse;
        Input.mouseButtonDown = button;
        // Send takes one snapshot of live objects per message and checks activity object by
        // object. An object turned on during Update gets no Update until the next frame, and one
        // turned off mid-pass is skipped.
        Send("Update");
        Send("FixedUpdate");
        // The button is cleared before the trigger pass, so trigger handlers never see a click.
        Input.mouseButtonDown = -1;
        var colliders = Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>().ToArray();
        // Pairs that have separated are dropped so that they can enter again later.
        touching.RemoveWhere(pair => !pair.Item1.IsTouching(pair.Item2));
        foreach (var a in colliders)
        {
            // touching.Add returns false for a pair already recorded, so each pair fires once, and
            // both (a, b) and (b, a) are recorded, so each side gets its own message. Example: the
            // player at (−4, 0) and Tel at (−5, 0) are 1 apart, and 1 × 2 ≤ 1 + 1, so both get
            // OnTriggerEnter2D.
            foreach (var b in colliders.Where(b => b != a && a.IsTouching(b) && touching.Add((a, b))))
            {
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
            }
        }
        // The Animator here never clears a trigger, so once Success is set this sends QuestEnd
        // every frame for as long as the General stays active.
        if (generalAnimator.GetBool("Success") && general.gameObject.activeInHierarchy)
        {
            general.gameObject.SendMessage("eventCall", "QuestEnd");
        }
    }

    /// <summary>
    /// Example: the Hellmet at (2, 0, 0) with the camera at (0, 0, −10) gives a mouse at (2, 0,
    /// 10), which ScreenToWorldPoint maps back to (2, 0, 0). The camera's current position is used,
    /// so clicks stay correct after the camera follows the player.
    /// </summary>
    public void ClickWorld(Vector3 position) => Frame(position - mainCam.transform.position, 0);

    // the EventSystem hands the click to the slot under the pointer
    public void ClickSlot(InvenUI_Slot slot)
    {
        // The click is delivered directly first. Then a frame runs with the pointer at the slot's
        // centre and button 0, so Update sees a click over a raycast-target image.
        slot.OnPointerClick(new PointerEventData(EventSystem.current));
        Frame(slot.Rect.position, 0);
    }

    static void Send(string message)
    {
        foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
        {
            if (go.activeInHierarchy)
            {
                go.SendMessage(message);
            }
        }
    }

    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float width = 0, float height = 0)
    {
        var go = new GameObject(name);
        if (width > 0)
        {
            // A RectTransform replaces the object's Transform, so it is added before the parent is
            // set; otherwise the discarded Transform would stay in the parent's child list. With
            // width 0 the height is ignored and a plain Transform remains.
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        }
        go.transform.parent = parent;
        // Each object gets absolute coordinates, which is why children repeat their parent's x and
        // y.
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Panel(string name, Transform canvas, float y)
    {
        var panel = Make(name, canvas, 300, y, 400, 100);
        panel.AddComponent<Image>();
        return panel;
    }

    static InvenUI_Slot Slot(string name, Transform parent, bool raycastTarget)
    {
        var go = Make(name, parent, 300, -200, 80, 80);
        // raycastTarget is set on both the frame and the icon, so the slot as a whole counts, or
        // does not count, for the pointer check.
        go.AddComponent<Image>().raycastTarget = raycastTarget;
        var slot = go.AddComponent<InvenUI_Slot>();
        slot.icon = Make("Icon", go.transform, 300, -200, 64, 64).AddComponent<Image>();
        slot.icon.raycastTarget = raycastTarget;
        return slot;
    }

    static ItemInfo Item(string name, ItemKind kind, ItemType type, string content)
    {
        var item = ScriptableObject.CreateInstance<ItemInfo>();
        item.name = item.itemName = name;
        item.itemKind = kind;
        item.itemType = type;
        item.content = content;
        // The sprite carries the item's name so the program can print slot contents by sprite
        // name.
        item.IconSprite = new Sprite { name = name }; // 빈 그림
        return item;
    }

    ClickEventer PickUp(ItemInfo item, float x)
    {
        var add = World<Event_AddItem>(item.itemName, x, 0);
        add.itemInfo = item;
        // The ClickEventer shares the object, so its name is the item's name, which the program
        // prints.
        return add.GetComponent<ClickEventer>();
    }

    Event_Quest Character(string name, QuestKind kind, string content, float x)
    {
        // Characters stand on y = 3, too far from the player's box on y = 0 to touch it.
        var quest = World<Event_Quest>(name, x, 3);
        quest.questInfo = ScriptableObject.CreateInstance<QuestInfo>();
        quest.questInfo.name = quest.questInfo.QuestName = name;
        quest.questInfo.questKind = kind;
        quest.questInfo.QuestContent = content;
        quest.questInfo.questIcon = new Sprite { name = name };
        return quest;
    }

    // a thing in the world on the item layer: a box, its event and the ClickEventer that fires it
    T World<T>(string name, float x, float y) where T : Event_Base
    {
        var go = Make(name, root.transform, x, y);
        go.layer = ItemLayer;
        go.AddComponent<Collider2D>();
        var check = go.AddComponent<T>();
        // The root is inactive while the constructor runs, so eventChecker is set before any of
        // these components wake.
        go.AddComponent<ClickEventer>().eventChecker = check;
        return check;
    }

    static UnityEvent On(params UnityAction[] calls)
    {
        // With no calls the event stays empty and Invoke does nothing.
        var unityEvent = new UnityEvent();
        foreach (var call in calls)
        {
            unityEvent.AddListener(call);
        }
        return unityEvent;
    }

    static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
