/*
 * Builds small Unity scenes in code for each creation tool, drives them with clicks, faked touches
 * and stepped frames, and checks two things: which screen AndroidBack has on top, and the binary
 * STL left in LanralorPublic.stlData. The helpers wrap Scene, EngineLoop and Input. The builders
 * set the components' public fields the way the scene inspector would, while the objects are still
 * inactive, so startup code sees a complete set of references. App and the builders also set
 * shared static state in InitApp and LanralorPublic, so they must run before any clicks. Facet
 * checks rely on the binary STL layout: an 80-byte header, a 4-byte triangle count at offset 80,
 * then 50 bytes per facet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

/// Jobs F1-F6 (creation tools): each from its start to the print screen, with the STL made from the user's input.
public class CreationTests : AppTest
{
    static GameObject Go(string name, GameObject parent = null, bool active = true) => Scene.Make(name, parent, active);
    static T Add<T>(GameObject go) where T : Component => Scene.Add<T>(go);
    /// <summary>
    /// Makes a new object first and then adds the component, so each call yields a separate child
    /// of parent.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component => Add<T>(Go(name, parent, active));
    /// Fills the component's unset GameObject fields, as the scene's inspector does, with children named after them.
    static T W<T>(T c) where T : Component
    {
        // Only public fields of the static type T are scanned, and only null GameObject fields get
        // a child. Builders therefore assign the fields that need special objects before calling
        // W, and W keeps those.
        foreach (FieldInfo f in typeof(T).GetFields())
            if (f.FieldType == typeof(GameObject) && f.GetValue(c) == null) f.SetValue(c, Go(f.Name, c.gameObject));
        return c;
    }
    /// <summary>
    /// Same as Add by name, but returns the object rather than the component.
    /// </summary>
    static GameObject G<T>(string name, GameObject parent = null, bool active = true) where T : Component => Add<T>(name, parent, active).gameObject;
    /// <summary>
    /// Makes one child per name, in the given order, each with a T; the order decides the indices
    /// the facts later pass to Child.
    /// </summary>
    static GameObject[] Kids<T>(GameObject parent, params string[] names) where T : Component => Array.ConvertAll(names, n => G<T>(n, parent));
    static string Text(GameObject go) => go.GetComponent<UILabel>().text;
    static void Frame() => EngineLoop.Frame();
    static void Click(GameObject go) => go.SendMessage("OnClick");
    /// <summary>
    /// Reads the triangle count stored right after the 80-byte binary STL header.
    /// </summary>
    static int Facets(byte[] stl) => BitConverter.ToInt32(stl, 80);
    /// <summary>
    /// The screen shown now is the last entry AndroidBack has pushed.
    /// </summary>
    static GameObject Top => AndroidBack.Stack[AndroidBack.Stack.Count - 1];
    static GameObject PrintScreen => InitApp.static_GameOb[9];
    /// <summary>
    /// Fails the fact unless the condition came true before RunUntil gave up.
    /// </summary>
    static void Until(Func<bool> done) => True(EngineLoop.RunUntil(done));
    /// <summary>
    /// The condition never holds, so this returns only when the limit of 1 is spent, and its result
    /// is not asserted.
    /// </summary>
    static void Wait() => EngineLoop.RunUntil(() => false, 1);
    /// <summary>
    /// Walks child indices in order; for example, Child(crop, 2) is crop's third child.
    /// </summary>
    static GameObject Child(GameObject go, params int[] path) { Transform t = go.transform; foreach (int i in path) t = t.GetChild(i); return t.gameObject; }
    /// <summary>
    /// Replaces all current touches with this single touch until the next call.
    /// </summary>
    static void Touch(float x, float y, TouchPhase p, float dx = 0, float dy = 0) =>
        Input.SetTouches(new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = p });

    /// <summary>
    /// Builds an axis-aligned cube of edge s centred on the origin, with 8 shared corners and 12
    /// triangles, two per face.
    /// </summary>
    static Mesh Cube(float s)
    {
        Mesh m = new Mesh();
        Vector3[] v = new Vector3[8];
        // Bits 0, 1 and 2 of i pick -0.5 or +0.5 for x, y and z. For example, i = 5 (binary 101)
        // gives (0.5, -0.5, 0.5) * s.
        for (int i = 0; i < 8; i++) v[i] = new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2) - 0.5f) * s;
        m.vertices = v;
        m.triangles = new[] { 0,2,1, 1,2,3, 4,5,6, 5,7,6, 0,1,4, 1,5,4, 2,6,3, 3,6,7, 0,4,2, 2,4,6, 1,3,5, 3,7,5 };
        // Bounds are recalculated so that code sizing models by their bounds sees an edge of s.
        m.RecalculateBounds();
        return m;
    }

    /// <summary>
    /// The mesh may be null; the Holder and SealPrint objects are made that way as empty renderers.
    /// </summary>
    static GameObject Solid(string name, GameObject parent, Mesh mesh)
    {
        GameObject g = Go(name, parent);
        Add<MeshFilter>(g).sharedMesh = mesh;
        Add<MeshRenderer>(g).sharedMaterial = new Material(Shader.Find("Diffuse"));
        return g;
    }

    /// InitApp's objects (print screen = GameOb 9, Lanralor's prompt and loading panels), a 200 x 200 x 180 printer.
    static void App()
    {
        Scene.Build("2.0.0");
        // The printer size is kept as strings and written into both InitApp and LanralorPublic: a
        // 200 x 200 bed, 180 high.
        InitApp.Machines_Actual_L = InitApp.Machines_Actual_W = LanralorPublic.machineSizeL = LanralorPublic.machineSizeW = "200";
        InitApp.Machines_Actual_H = LanralorPublic.machineSizeH = "180";
    }

    // ---------- F1 simple shapes ----------

    class Simple { public GameObject model, cam, edit; public GameObject[] shape, mode; public AddSimpleModel add; public ModelMove move;
        /// <summary>
        /// Holds the handles the simple-shape facts click and inspect; mode is indexed Modify,
        /// Move, Rotate, Combine, Reduce.
        /// </summary>
        public ModelRotate rotate; public ModelScale scale; public CombineAdd combine; public CombineReduce reduce; public ConfirmReduce confirm; }

    /// Shape prefabs "Model1..3" (cubes 12, 10, 8 with trigger colliders), a turntable, the camera with FingerTouch,
    /// the add panel, the edit screen with its mode panels, Jump and SimplePublic.
    static Simple BuildSimple()
    {
        App();
        var s = new Simple();
        // The prefab root is inactive, so the shape templates never show or run in the scene.
        GameObject pre = Go("Prefabs", null, false);
        Material[] mats = { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
        GameObject[] shapes = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Shape i is a cube of edge 12, 10 or 8 for i = 0, 1, 2.
            shapes[i] = Solid("Model" + (i + 1), pre, Cube(12 - 2 * i));
            // Trigger colliders let overlapping shapes raise the trigger events that GetCollision
            // records.
            Add<MeshCollider>(shapes[i]).isTrigger = true; Add<GetCollision>(shapes[i]); Add<CSGObject>(shapes[i]);
        }
        s.model = Go("Model");
        // A thin 400 x 400 collider centred at z 7 stands in for the turntable that drop rays hit.
        var table = Add<BoxCollider>("RotateTable"); table.center = new Vector3(0, 0, 7); table.size = new Vector3(400, 400, 1);
        // The camera stays inactive until everything it refers to is wired, just before the first
        // frame.
        s.cam = Go("Camera", null, false);
        s.cam.transform.position = new Vector3(0, 0, -160);
        Add<Camera>(s.cam); Add<RotateCamera>(s.cam);
        var ft = Add<FingerTouch>(s.cam);
        ft.model = s.model; ft.material = mats;
        // G returns the Icon sprite's object, and its parent is the item, so each item template
        // holds an Icon child.
        ft.modelCombineItem = G<UISprite>("Icon", Go("CombineItem", pre)).transform.parent.gameObject;
        ft.modelReduceItem = G<UISprite>("Icon", Go("ReduceItem", pre)).transform.parent.gameObject;
        Add<UISprite>("Mark", ft.modelReduceItem, false);

        s.edit = Go("Edit", null, false);
        GameObject bottom = Go("Bottom", s.edit), eb = Go("EditBottom", s.edit);
        // The button order fixes the indices of s.mode that the facts click: 0 Modify, 1 Move, 2
        // Rotate, 3 Combine, 4 Reduce.
        s.mode = Kids<Transform>(bottom, "ModifyBtn", "MoveBtn", "RotateBtn", "CombineBtn", "ReduceBtn");
        // Each mode button gets an Icon, a hidden On sprite and a Label.
        foreach (GameObject b in s.mode) { Go("Icon", b); Add<UISprite>("On", b, false); Add<UILabel>("Label", b); }
        var mm = s.move = Add<ModelMove>("MovePanel", eb, false);
        mm.XYZButton = Kids<Transform>(mm.gameObject, "X", "Y", "Z");
        mm.Slider = Kids<UISlider>(mm.gameObject, "S0", "S1", "S2");
        mm.sliderValueLabel = Kids<UILabel>(mm.gameObject, "V0", "V1", "V2");
        var mr = s.rotate = Add<ModelRotate>("RotatePanel", eb, false);
        mr.shaft = Kids<Transform>(mr.gameObject, "X", "Y", "Z");
        var ca = s.combine = Add<CombineAdd>("CombinePanel", eb, false);
        ca.cancelBtn = Go("Cancel", ca.gameObject); ca.sureBtn = Go("Sure", ca.gameObject);
        // The combine panel's children are Cancel, Sure and an inactive ScrollView holding the
        // Grid; the combine fact reads that grid as Child(combine, 2, 0).
        Add<UIGrid>("Grid", ca.Scrollow = Go("ScrollView", ca.gameObject, false));
        var cr = s.reduce = Add<CombineReduce>("ReducePanel", eb, false);
        var cf = s.confirm = Add<ConfirmReduce>("ReduceConfirm", null, false);
        cr.reduceItem = ft.modelReduceItem; cr.reduceConfirm = cf.gameObject; cf.reduceModel = cr.gameObject;
        cr.reduceGrid = cf.reduceGrid = G<UIGrid>("ConfirmGrid");
        ft.reduceGrid = G<UIGrid>("ReduceGrid", cr.gameObject);
        var ms = s.scale = Add<ModelScale>("ScalePanel", null, false);
        ms.LockBtn = Kids<Transform>(ms.gameObject, "LockXY_Button", "LockYZ_Button");
        foreach (GameObject b in ms.LockBtn) { Go("Open", b); Go("Locked", b, false); }
        // Kids returns GameObjects, so they are mapped to their UISlider components for this
        // field.
        ms.Slider = Array.ConvertAll(Kids<UISlider>(ms.gameObject, "S0", "S1", "S2"), g => g.GetComponent<UISlider>());
        ms.SliderLabel = Kids<UILabel>(ms.gameObject, "V0", "V1", "V2");
        var es = s.edit.AddComponent<EditSimple>();
        // Every panel shares the same bottom bar object.
        es.BottomPanel = mm.BottomPanel = mr.bottomPanel = ca.bottomPanel = cr.bottomPanel = bottom;
        es.EditBottomPanel = eb; es.ButtonBtn = s.mode; es.material = mats; es.scalePanel = ms.gameObject;
        es.Model = ca.Model = cr.Model = cf.Model = s.model;
        mm.editPanel = mr.editPanel = ca.editPanel = cr.editPanel = s.edit;
        es.promptCombineLabel = ca.promptCombineLabel = Go("Prompt", s.edit);
        es.addModel = Solid("Holder", pre, null);
        // W(es) creates deleteBtn first, so the scale panel reuses the edit screen's delete button
        // instead of getting its own.
        ms.deleteBtn = W(es).deleteBtn;
        // The label fields only exist after W creates them, which is why UILabel is added to its
        // result.
        W(mm); W(cr); W(cf); W(ca); Add<UILabel>(W(mr).label); Add<UILabel>(W(ms).ModelScaleLabel);

        var j = Add<Jump>("Jump", null, false);
        // Jump leads to the print screen and uses static_GameOb[12], the same object the photo
        // fact uses as its loading panel.
        j.editPanel = s.edit; j.printPanel = PrintScreen; j.dateLoad = InitApp.static_GameOb[12];
        var sp = Add<SimplePublic>("SimplePublic", null, false);
        sp.GO = new[] { Go("Tip"), Go("Tip2"), W(j).gameObject, s.cam };
        // SimplePublic is the first of these components to become active, after its GO array is
        // filled.
        sp.gameObject.SetActive(true);
        ft.GO = new[] { Go("Back"), s.edit, Go("Reduce") };
        s.add = Add<AddSimpleModel>("AddSimple", null, false);
        s.add.GO = new GameObject[15];
        // Indices 2 to 10 are named Simple_Model1 to Simple_Model9; the rest are G0, G1 and G11 to
        // G14.
        for (int i = 0; i < 15; i++) s.add.GO[i] = Go(i > 1 && i < 11 ? "Simple_Model" + (i - 1) : "G" + i, s.add.gameObject);
        // The range end is exclusive, so shape holds GO[2], GO[3] and GO[4], the buttons for cubes
        // 12, 10 and 8.
        s.shape = s.add.GO[2..5];
        s.add.Model = s.model; s.add.SimpleModel = shapes; s.add.cameraMain = s.cam.GetComponent<Camera>(); s.add.material = mats; s.add.addModel = es.addModel;
        // W fills the remaining buttons before the add screen becomes active.
        W(s.add).gameObject.SetActive(true);
        s.cam.SetActive(true);
        // One frame lets the newly active components run their startup.
        Frame();
        return s;
    }

    /// Holds a shape button and lifts the finger at (x, y): the shape lands where the ray meets the turntable.
    static void Drop(Simple s, int shape, float x, float y)
    {
        var l = UIEventListener.Get(s.shape[shape]);
        // The finger is lifted while the press is still held, so the release sees an ended touch
        // at (x, y).
        l.onPress(s.shape[shape], true);
        Touch(x, y, TouchPhase.Ended);
        l.onPress(s.shape[shape], false);
        // Clearing the touches keeps later frames from seeing the stale ended touch.
        Input.SetTouches();
    }

    static void Tap(Simple s, Vector3 world, float drag = 0)
    {
        // Converts the world point to screen space so the touch lands on the object's projection.
        Vector3 p = s.cam.GetComponent<Camera>().WorldToScreenPoint(world);
        Touch(p.x, p.y, TouchPhase.Began); Frame();
        // Every phase is followed by a frame; with drag = 20, the finger moves and ends 20 px to
        // the right.
        if (drag != 0) { Touch(p.x + drag, p.y, TouchPhase.Moved, drag); Frame(); }
        Touch(p.x + drag, p.y, TouchPhase.Ended); Frame();
    }

    [Fact]
    public void SimpleShapesAreAddedEditedCombinedAndPrintedAsOneStl()
    {
        Simple s = BuildSimple();
        Click(s.shape[0]); // none yet: a cube at the centre
        Click(s.shape[1]); // one: replaced by shape 2 in its place
        Drop(s, 0, 460, 640); // on the turntable, right of it
        Drop(s, 2, 360, 640); // on the shape itself: nothing added
        Frame();
        // Two remain: the first click's cube was replaced by the second click's shape, the drop on
        // the turntable added one, and the drop onto a shape added none.
        Equal(2, s.model.transform.childCount);
        GameObject a = Child(s.model, 0), b = Child(s.model, 1);
        Equal("Model22", a.name);
        Equal("Model13", b.name);
        InRange(b.transform.localPosition.x, 14f, 16f);

        Click(s.add.modelEditBtn); // Jump opens the edit screen
        Same(s.edit, Top);
        Tap(s, b.transform.position);
        Same(b, SimplePublic.selectModelSin);
        Click(s.mode[1]); // move: one step, then drag 20 px (0.0015 * 160 each)
        Frame();
        // The position is noted one unit lower, so the single accurate step of +1 brings it back
        // to x.
        float x = b.transform.localPosition.x - 1;
        Click(s.move.addAccurateButton);
        Equal(x, b.transform.localPosition.x, 3);
        Tap(s, b.transform.position, 20);
        // The drag of 20 px at 0.0015 * 160 per pixel moves the shape 4.8 along x, and the check
        // expects x to drop by that amount.
        Equal(x - 4.8f, b.transform.localPosition.x, 3);
        Click(s.move.XYZButton[0]); Click(s.move.XYZButton[1]); // Z: down to 1, then the prompt over the screen
        for (int i = 0; i < 6; i++) Click(s.move.reduceAccurateButton);
        Frame();
        Equal("The model cannot go below the platform", Lanralor.static_GO[0].GetComponentInChildren<UILabel>().text);
        // Closing the prompt leaves the move panel open underneath.
        AndroidBack.BackScene();
        True(s.move.gameObject.activeSelf);
        // Five steps up undo the descent.
        for (int i = 0; i < 5; i++) Click(s.move.addAccurateButton);
        Click(s.move.accurateCompleteButton);
        Click(s.mode[1]); // closed on Z, reopened on X
        // Reopening shows the X slider and button again and hides Z.
        True(s.move.Slider[0].activeSelf && s.move.XYZButton[0].activeSelf && !s.move.Slider[2].activeSelf && !s.move.XYZButton[2].activeSelf);
        Click(s.move.accurateCompleteButton);
        float z = b.transform.localPosition.z;
        Click(s.mode[2]); // rotate 75° about X, then Z: its vertex 0 lowest, 8.65 below; cancelled
        Frame();
        for (int i = 0; i < 3; i++) Click(s.rotate.reduceArrow);
        Click(s.rotate.shaft[0]); Click(s.rotate.shaft[2]);
        // The rotated cube's centre is raised by the depth of its lowest vertex, 8.651, so that
        // vertex stays on the bed.
        Equal(8.651f, b.transform.localPosition.z, 3);
        Click(s.rotate.cancelBtn);
        Equal(z, b.transform.localPosition.z, 3); // back where it was
        Click(s.mode[2]); // rotate 90° about X: put back on the bed
        Frame();
        Click(s.rotate.shaft[0]);
        // After 90 degrees about X, cube 12 rests on a face, so its centre is half its edge, 6,
        // above the bed.
        Equal(6f, b.transform.localPosition.z, 3);
        Click(s.rotate.completeBtn);
        Click(s.mode[0]); // scale X with the XY lock
        Same(s.scale.gameObject, Top);
        Frame();
        Click(s.scale.LockBtn[0]);
        // With X and Y locked together, the slider value 0.12 sets scale 2 on both axes, and the
        // label shows 12 * 2 = 24.
        s.scale.Slider[0].value = 0.12f;
        Equal(2f, b.transform.localScale.y, 3);
        Equal("24", Text(s.scale.SliderLabel[0]));
        Click(s.scale.SureBtn);
        EngineLoop.RunFrames(2); // the trigger events fill GetCollision
        // The enlarged shape now overlaps the other one, so its collision map lists that shape's
        // name.
        Contains(a.name, b.GetComponent<GetCollision>().collisionMap.Keys);

        Click(s.mode[3]); // combine the two
        // The taps are offset sideways so each one hits the shape's side rather than its exact
        // centre.
        Tap(s, a.transform.position - new Vector3(4, 0, 0));
        Tap(s, b.transform.position + new Vector3(6, 0, 0));
        // The combine grid lists both chosen shapes.
        Equal(2, Child(s.combine.gameObject, 2, 0).transform.childCount);
        Click(s.combine.sureBtn);
        Frame();
        // Combining leaves a single merged child.
        Single(s.model.transform);
        Equal("Model00", b.name);
        File.Delete(LanralorPublic.ScreenImagePath); // the print writes its own picture
        Click(s.edit.GetComponent<EditSimple>().printBtn); // one model of 12 + 12 triangles
        Same(PrintScreen, Top);
        Equal(24, Facets(LanralorPublic.stlData));
        // 84 header and count bytes plus 24 facets of 50 bytes gives 1284.
        Equal(84 + 24 * 50, LanralorPublic.stlData.Length);
        Equal(2, LanralorPublic.printFlag);
        // A frame is needed before the screenshot file exists.
        Frame();
        True(File.Exists(LanralorPublic.ScreenImagePath));
        AndroidBack.nextScene(s.add.gameObject); // the add screen's print hides it in the same frame
        File.Delete(LanralorPublic.ScreenImagePath);
        // GO[1] on the add screen is the second way to reach printing, checked the same way.
        Click(s.add.GO[1]);
        Same(PrintScreen, Top);
        Frame();
        True(File.Exists(LanralorPublic.ScreenImagePath));
    }

    [Fact]
    public void DeletingTheFirstShapeSelectsTheNextOne()
    {
        Simple s = BuildSimple();
        Click(s.shape[0]);
        Drop(s, 0, 460, 640);
        GameObject a = Child(s.model, 0), b = Child(s.model, 1);
        Click(s.add.modelEditBtn);
        Tap(s, a.transform.position);
        // Deletes the first shape while it is selected.
        Click(s.edit.GetComponent<EditSimple>().deleteBtn);
        Frame();
        Same(b, SimplePublic.selectModelSin);
        // The newly selected shape is drawn with material[1] from the edit screen's array.
        Same(s.edit.GetComponent<EditSimple>().material[1], b.GetComponent<Renderer>().sharedMaterial);
    }

    [Fact]
    public void SubtractingCutsTheSelectedShapeOutOfTheOneItTouches()
    {
        Simple s = BuildSimple();
        Click(s.shape[0]);
        // Cube 10 is dropped 50 px right of cube 12's centre; the existing comment gives its
        // offset as 7.5.
        Drop(s, 1, 410, 640); // a smaller cube 7.5 to the right: they overlap
        // Two frames let the trigger events register the overlap.
        EngineLoop.RunFrames(2);
        GameObject a = Child(s.model, 0), b = Child(s.model, 1);
        Click(s.add.modelEditBtn);
        Click(s.mode[4]);
        Frame();
        // Tapping the small cube's side selects it; mapClick then holds it and the shape it
        // touches.
        Tap(s, b.transform.position + new Vector3(4, 0, 0));
        Equal(2, SimplePublic.mapClick.Count);
        Click(s.reduce.sureBtn);
        True(s.confirm.gameObject.activeSelf);
        // The confirm step's grid lists both shapes.
        Equal(2, s.reduce.reduceGrid.transform.childCount);
        Frame();
        Click(s.confirm.sureBtn);
        // Cube 10 has half-edge 5, so its left face lies 5 left of its centre, and that face
        // bounds the cut.
        float wall = b.transform.position.x - 5; // b's near face walls the cut
        EngineLoop.RunFrames(2);
        // Unity objects compare as false once destroyed, so this shows the cutting cube is gone.
        False(b);
        Single(s.model.transform);
        // The remaining mesh has vertices on the plane of the cutter's face.
        Contains(a.GetComponent<MeshFilter>().mesh.vertices, v => Math.Abs(v.x - wall) < 1e-3);
        Click(s.reduce.sureBtn); // nothing touches it now: the prompt
        Equal("MoveCollision", LanralorPublic.prompt_string);
        True(Lanralor.static_GO[0].activeSelf);
    }

    // ---------- F2 seal, F3 3D text ----------

    class Fonts { public GameObject panel, grid; public UIInput input; public SelectFont font; public ConfirmDown confirm; public TextAlignment align; }

    /// The font screen (SelectFont) with its download dialog, the alignment screen and the 3D text panel.
    static Fonts BuildFonts(GameObject adjust)
    {
        var f = new Fonts();
        GameObject pre = Go("FontPrefabs", null, false);
        f.font = Add<SelectFont>("SelectFont", null, false);
        f.panel = f.font.gameObject;
        f.grid = f.font.Grid = G<UIGrid>("Grid", f.panel);
        f.input = Add<UIInput>("Input", f.panel);
        f.font.TextInput = f.input.gameObject;
        // The font item template carries an Image texture and a hidden Progress slider.
        GameObject item = f.font.fontItem = G<LoadData>("FontItem", pre);
        Add<UITexture>("Image", item); Add<UISlider>("Progress", item, false);
        f.font.Default = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Two default entries, each with a toggle and four sprites C0 to C3.
            GameObject d = f.font.Default[i] = G<LoadData>("Default" + i, pre);
            Add<UIToggle>(d);
            for (int c = 0; c < 4; c++) Add<UISprite>("C" + c, d);
        }
        f.font.lineSprite = G<UISprite>("Line", f.panel, false);
        f.font.Font = InitApp.static_Font;
        f.font.FontPrefab = G<UIFont>("FontPrefab");
        var ct = Add<CreateText>("TextPanel", null, false);
        ct.Font = InitApp.static_Font;
        Add<MeshFilter>(W(ct).Model);
        f.font.TextPanel = ct.gameObject;
        f.confirm = Add<ConfirmDown>("ConfirmDown", null, false);
        f.confirm.selectFont = f.font;
        f.font.ConfirmDown = W(f.confirm).gameObject;
        var ta = f.align = Add<TextAlignment>("TextAlign", null, false);
        ta.firstLabel = G<UILabel>("L", Go("First_Sprite", ta.gameObject));
        ta.secondLabel = G<UILabel>("L", Go("Second_Sprite", ta.gameObject));
        ta.thirdLabel = G<UILabel>("L", Go("Third_Sprite", ta.gameObject));
        // The alignment screen offers the text sizes 40 and 60.
        Add<UIPopupList>(ta.popList = Go("Size", ta.gameObject)).items.AddRange(new[] { "40", "60" });
        ta.adjustPattern = adjust;
        f.font.TextAlign = ta.gameObject;
        // W runs last, so only fields still unset get placeholder children.
        W(f.font);
        return f;
    }

    static GameObject FontItem(Fonts f, string id)
    {
        // Finds the grid item whose itemData id matches; returns null if none does.
        foreach (Transform t in f.grid.transform)
            if (t.GetComponent<LoadData>().itemData["id"].ToString() == id) return t.gameObject;
        return null;
    }

    [Fact]
    public void TypedTextBecomesA3DTextModel()
    {
        // Starts the local servers that the font list and downloads are fetched from.
        Servers.Start();
        App();
        LanralorPublic.languageFlag = "en";
        LanralorPublic.rightLabelFlag = 0;
        Fonts f = BuildFonts(null);
        AndroidBack.nextScene(f.panel);
        // The list is filled in asynchronously, so this waits for all four items.
        Until(() => f.grid.transform.childCount == 4); // the built-in font and three to download
        Click(f.font.printBtn); // no text yet: the prompt
        Equal("Enter_Text", LanralorPublic.prompt_string);
        Same(Lanralor.static_GO[0], Top);
        AndroidBack.BackScene();
        f.input.value = "HI 3D";
        Click(f.font.printBtn);
        // Text building may take several frames, so this waits for the print screen.
        Until(() => Top == PrintScreen);
        Equal(3, LanralorPublic.printFlag);
        Mesh mesh = f.font.TextPanel.GetComponent<CreateText>().Model.GetComponent<MeshFilter>().mesh;
        // The STL count must match the triangles of the text mesh that CreateText built.
        Equal(mesh.triangles.Length / 3, Facets(LanralorPublic.stlData));
        True(Facets(LanralorPublic.stlData) > 50);
        Fonts again = BuildFonts(null); // the next start: the stored time is the server's, the grid is new
        AndroidBack.nextScene(again.panel);
        Until(() => again.grid.transform.childCount == 4);
    }

    class Seals { public GameObject grid, sealPanel; public Seal seal; public AdjustPattern ap; public SelectSeal menu; public Fonts fonts; }

    /// The seal list (Seal), the layout screen (AdjustPattern), its add menu (SelectSeal) and the font screens.
    static Seals BuildSeals()
    {
        App();
        var s = new Seals();
        GameObject pre = Go("SealPrefabs", null, false);
        s.seal = Add<Seal>("Seal", null, false);
        s.grid = s.seal.grid = G<UIGrid>("Grid", s.seal.gameObject);
        GameObject item = s.seal.sealItem = G<LoadData>("SealItem", pre);
        Add<UITexture>("Image", item);
        // The seal item's children are Image, Label1, Label2 and Label3; the facts read Label2 as
        // child 2.
        for (int i = 1; i <= 3; i++) Add<UILabel>("Label" + i, item);
        var ap = s.ap = Add<AdjustPattern>("AdjustPattern", null, false);
        s.seal.AdjustPattern = ap.gameObject;
        ap.Image = G<UISprite>("Image", ap.gameObject);
        ap.bottomItem = new GameObject[3]; ap.contentItem = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            ap.bottomItem[i] = G<UISprite>("Bar" + i, pre); Add<UILabel>("L", ap.bottomItem[i]);
            ap.contentItem[i] = G<UILabel>("Content" + i, pre);
            Add<BoxCollider>(G<UISprite>("Frame", ap.contentItem[i], false));
        }
        ap.addBtn = Go("AddBtn", pre);
        ap.BottomGrid = G<UIGrid>("BottomGrid", ap.gameObject);
        ap.sealBase = new GameObject[4];
        // Each of the four bases is a cube of edge 30, which adds 12 triangles to a seal's STL.
        for (int i = 0; i < 4; i++) ap.sealBase[i] = Solid("Base" + i, pre, Cube(30));
        s.sealPanel = ap.sealPanel = Go("SealPanel");
        // The seal text starts with an empty mesh.
        ap.seal = Solid("SealText", s.sealPanel, new Mesh());
        ap.sealPrint = Solid("SealPrint", pre, null);
        ap.modelPrint = PrintScreen;
        s.menu = Add<SelectSeal>("SelectSeal", null, false);
        s.menu.panel = G<TweenPosition>("Menu", s.menu.gameObject);
        ap.selectSeal = s.menu.gameObject;
        s.fonts = BuildFonts(ap.gameObject);
        s.menu.SelectText = s.fonts.panel;
        W(s.menu);
        // W(ap) creates both toggles first, then each gets a label child.
        Add<UILabel>("L", W(ap).Intaglio_Toggle); Add<UILabel>("L", ap.Carved_Toggle);
        return s;
    }

    [Fact]
    public void SealWithDownloadedFontTextGoesToPrint()
    {
        Servers.Start();
        Seals s = BuildSeals();
        Fonts f = s.fonts;
        s.seal.gameObject.SetActive(true);
        // The seal list loads asynchronously; the first item is kept to compare after reopening.
        Until(() => s.grid.transform.childCount == 4);
        Transform first = s.grid.transform.GetChild(0);
        s.seal.gameObject.SetActive(false);
        AndroidBack.nextScene(s.seal.gameObject); // same last_time: the list is kept
        Wait();
        Same(first, s.grid.transform.GetChild(0));
        Seal next = Add<Seal>("Seal", null, false); // the next start: the stored time is the server's, the grid is new
        (next.grid, next.sealItem, next.AdjustPattern) = (G<UIGrid>("Grid", next.gameObject), s.seal.sealItem, s.seal.AdjustPattern);
        next.gameObject.SetActive(true);
        Until(() => next.grid.transform.childCount == 4);
        GameObject square40 = Child(s.grid, 3);
        // Child 2 of the fourth item is its Label2.
        Equal("40×40mm", Text(Child(square40, 2)));
        var seal = square40.GetComponent<LoadData>().itemData;
        object sealUrl = seal["android"];
        // The download address is swapped for one that fails, then restored afterwards.
        seal["android"] = "http://www.printhub.example/files/missing.stl"; // a failed download keeps no file
        Click(square40);
        Wait();
        // A failed download leaves no asset bundle file behind.
        False(File.Exists(DataPath + "/Seal/41.assetbundle"));
        AndroidBack.BackScene();
        seal["android"] = sealUrl;
        Click(square40); // seal 41: the square base, its file kept
        Same(s.ap.gameObject, Top);
        Equal("Seal_Square", s.ap.Image.GetComponent<UISprite>().spriteName);
        // The download finishes after the layout screen is shown, so this waits for the file.
        Until(() => File.Exists(DataPath + "/Seal/41.assetbundle"));

        Click(Child(s.ap.BottomGrid, 0)); // add text: the menu, then the font screen
        Click(s.menu.TextButton);
        Same(f.panel, Top);
        Until(() => f.grid.transform.childCount == 4); // the fonts keep their own time
        Click(f.font.NextLabel); // no text: the prompt
        Equal("Enter_Text", LanralorPublic.prompt_string);
        Same(Lanralor.static_GO[0], Top);
        AndroidBack.BackScene();
        f.input.value = "Ab中文";
        GameObject serif = FontItem(f, "33");
        Click(serif); // not on the phone: confirm, no; then yes: download
        Click(f.confirm.noButton);
        // Declining the download creates no Font directory.
        False(Directory.Exists(DataPath + "/Font"));
        var font = serif.GetComponent<LoadData>().itemData;
        object fontUrl = font["android"];
        font["android"] = "http://www.printhub.example/files/missing.ttf"; // a failed download: no file, still to download
        Click(serif);
        Click(f.confirm.yesButton);
        Wait();
        False(File.Exists(DataPath + "/Font/33.assetbundle"));
        font["android"] = fontUrl;
        Click(serif);
        Same(f.confirm.gameObject, Top);
        Click(f.confirm.yesButton);
        Same(f.panel, Top);
        // The download is done once the font prefab's dynamic font has that name.
        Until(() => f.font.FontPrefab.GetComponent<UIFont>().dynamicFont?.name == "DejaVu Serif");
        True(File.Exists(DataPath + "/Font/33.assetbundle"));

        Click(f.font.NextLabel); // the layouts; the first at size 40
        Same(f.align.gameObject, Top);
        Frame();
        Click(f.align.firstLabel.transform.parent.gameObject);
        Click(s.menu.CancelButton);
        Same(s.ap.gameObject, Top);
        Frame();
        GameObject content = Child(s.ap.contentPanel, 0);
        Equal("Text_Item10", content.name);
        // The selected frame's width is 2 * 40 + 2 * 28 + 10 = 146.
        Equal(2 * 40 + 2 * 28 + 10, Child(content, 0).GetComponent<UISprite>().width);

        Click(s.ap.NextBtn); // the traced capture and the base, one STL
        Until(() => Top == PrintScreen);
        Equal(5, LanralorPublic.printFlag);
        // Both the layout screen and the seal panel are hidden once printing opens.
        False(s.ap.gameObject.activeSelf || s.sealPanel.activeSelf);
        // 12 triangles come from the base cube, plus 12 from the traced text.
        Equal(12 + 12, Facets(LanralorPublic.stlData));
        // Two steps back return to the seal list, and the second print must again hold the full 24
        // facets.
        AndroidBack.BackScene(); AndroidBack.BackScene(); // back to the list: a second seal, not empty
        Click(square40);
        Click(s.ap.NextBtn);
        Until(() => Top == PrintScreen);
        Equal(12 + 12, Facets(LanralorPublic.stlData));
    }

    // ---------- F4 photo relief, F5 drawing ----------

    /// The picture the phone's picker saves: white with ink rectangles (x, y, w, h from the top left).
    static void Picture(Color ink, int w, int h, params int[] r)
    {
        Texture2D t = new Texture2D(w, h);
        Color[] px = new Color[w * h];
        for (int i = 0; i < px.Length; i++) px[i] = Color.white;
        for (int k = 0; k < r.Length; k += 4)
            for (int y = r[k + 1]; y < r[k + 1] + r[k + 3]; y++)
                for (int x = r[k]; x < r[k] + r[k + 2]; x++) px[(h - 1 - y) * w + x] = ink;
        t.SetPixels(px);
        Directory.CreateDirectory(Application.persistentDataPath + "/ImagePrint");
        // Creates the ImagePrint folder if needed and saves the image as a PNG where the app reads
        // picked pictures.
        File.WriteAllBytes(Application.persistentDataPath + "/ImagePrint/imagePrint.png", t.EncodeToPNG());
    }

    /// The source button (by name) opens the picker panel; its album button starts the phone's picker, which
    /// saves the picture and calls InitApp.messgae with the path.
    static void Pick<T>(string button) where T : MonoBehaviour
    {
        GameObject picker = Go("GetPhoto_Panel", null, false);
        Add<TweenPosition>(picker);
        // The picker's own GetPhoto gets the panel as its GO; the album button gets a GetPhoto
        // with no GO set.
        picker.AddComponent<GetPhoto>().GO = new[] { picker };
        GameObject album = Go("GetPhoto_Album_Button", picker);
        album.AddComponent<GetPhoto>();
        T src = Add<T>(button);
        // The source button's GO field is set by reflection, so T must have a public field named
        // GO.
        typeof(T).GetField("GO").SetValue(src, new[] { picker });
        // A main panel is pushed first, so the picker lands above it on the back stack.
        AndroidBack.nextScene(Go("cjh_Main_Panel"));
        Click(src.gameObject);
        Same(picker, Top);
        Click(album);
        False(picker.activeSelf);
        // The picker's completion callback is simulated by sending the saved path to InitApp's
        // messgae method.
        UnityEngine.Object.FindObjectOfType<InitApp>().SendMessage("messgae", Application.persistentDataPath + "/ImagePrint/imagePrint.png");
    }

    [Fact]
    public void DrawingIsThresholdedTracedAndExtruded()
    {
        App();
        // Grey 0.2 ink, in two rectangles: (5,5) 20 x 30 and (35,10) 20 x 20.
        Picture(new Color(0.2f, 0.2f, 0.2f), 60, 40, 5, 5, 20, 30, 35, 10, 20, 20);
        // static_GameOb[34] serves as the drawing panel.
        GameObject panel = InitApp.static_GameOb[34];
        var t3d = panel.AddComponent<T3D>();
        t3d.Get_b_w = G<UITexture>("Preview", panel);
        t3d.Model = Go("DrawModel"); Add<MeshFilter>(t3d.Model); Add<MeshCollider>(t3d.Model);
        UIScrollBar bar = Add<UIScrollBar>("Threshold", panel);
        t3d.Bar = bar.gameObject;
        // Moving the threshold bar re-runs Setgray_Value.
        EventDelegate.Add(bar.onChange, t3d.Setgray_Value);
        UIButton make = Add<UIButton>("Generate", panel);
        EventDelegate.Add(make.onClick, t3d.Generate3Vive);
        t3d.ShowM = PrintScreen;
        // Pixel (10,10), counted from the bottom, is row 29 from the top, inside the first
        // rectangle.
        Func<Color> ink = () => ((Texture2D)t3d.Get_b_w.GetComponent<UITexture>().mainTexture).GetPixel(10, 10);

        Pick<ButtonOnclick>("HandPainted_Button");
        Same(panel, Top);
        Until(() => t3d.Get_b_w.GetComponent<UITexture>().mainTexture != null);
        Texture shown = t3d.Get_b_w.GetComponent<UITexture>().mainTexture;
        Equal(Color.black, ink());
        // 0.1 is below the ink's 0.2 grey, so the ink turns white.
        bar.value = 0.1f; // below the ink's grey: nothing left
        Equal(Color.white, ink());
        Frame();
        // The old preview texture compares as null once destroyed.
        True(shown == null); // the replaced preview is released
        bar.value = 0.5f;
        t3d.SaveSvg(); // the outlines as SVG, one path per shape
        // Splitting on "<path" gives one more piece than it has occurrences, so 2 paths means two
        // shapes.
        Equal(2, File.ReadAllText(Application.persistentDataPath + "/aaa.svg").Split("<path").Length - 1);
        Click(make.gameObject);
        Same(PrintScreen, Top);
        // Each rectangle becomes a box of 12 triangles.
        Equal(24, Facets(LanralorPublic.stlData)); // two boxes
    }

    static string Login(string user, string password)
    {
        WWWForm form = new WWWForm();
        form.AddField("username", user);
        form.AddField("password", password);
        WWW www = new WWW(InitApp.Model_account + "app/login", form);
        Until(() => www.isDone);
        // Posts the login form, waits for the reply, and returns PHPSESSID from its JSON; a
        // missing key throws.
        return (string)((Dictionary<string, object>)MiniJSON.Json.Deserialize(www.text))["PHPSESSID"];
    }

    [Fact]
    public void PhotoIsCroppedDecoratedSizedAndTurnedIntoAReliefOnTheServer()
    {
        Servers.Start();
        App();
        Camera cam = Add<Camera>("UICamera"); // NGUI's camera: one unit per screen pixel
        cam.transform.position = new Vector3(0, 0, -10);
        cam.orthographic = true;
        // Half the screen height as orthographic size makes one world unit equal one screen pixel.
        cam.orthographicSize = Screen.height / 2f;
        // An empty session means the app is not logged in.
        InitApp.User_PHPSESSID = "";
        // An 800 x 400 picture whose left 400 x 400 half is red.
        Picture(Color.red, 800, 400, 0, 0, 400, 400);
        // static_GameOb[22] is the crop screen. Its children are PrintPhoto_Texture, Frame,
        // ReverseImage_Button and UploadPhoto_Button, which are children 0 to 3.
        GameObject crop = InitApp.static_GameOb[22], pre = Go("PhotoPrefabs", null, false); // the preview and crop screen
        Add<UIPanel>(crop);
        UITexture photo = Add<UITexture>("PrintPhoto_Texture", crop, false), frame = Add<UITexture>("Frame", crop);
        Add<UpLoadPhoto>(photo.gameObject).GO = new[] { frame.gameObject, crop };
        Add<UpLoadPhoto>("ReverseImage_Button", crop).GO = new[] { photo.gameObject };
        // The photo is activated only after its GO array is set.
        photo.gameObject.SetActive(true);
        var pp = Add<PhotoPrint>("Decorate", null, false);
        GameObject dec = pp.gameObject;
        Add<GoTO>("UploadPhoto_Button", crop).GO = new[] { dec, null, frame.gameObject, null };
        pp.BumpToggle = new[] { Go("In", dec), Go("Out", dec) };
        foreach (GameObject b in pp.BumpToggle) Add<UILabel>("L", b);
        pp.ColorGrid = Go("Colors", dec);
        Add<UISprite>("Red", pp.ColorGrid).color = Color.red;
        pp.AddGrid = Add<UIGrid>("AddGrid", G<UIPanel>("Scroll", dec)).gameObject;
        Go("Add_Sprite", pp.AddGrid);
        Go("Frame", pp.DecorationPanel = Go("Decorations", dec));
        pp.DecItem = new GameObject[3]; pp.AddItem = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            pp.DecItem[i] = G<UILabel>("Dec" + i, pre);
            Add<BoxCollider>(G<UISprite>("Frame", pp.DecItem[i], false));
            pp.AddItem[i] = Go("Add" + i, pre); Add<UILabel>("L", pp.AddItem[i]); Go("Mark", pp.AddItem[i], false);
        }
        pp.ImageTexture = G<UITexture>("Photo", dec);
        pp.addSpriteItem = Go("AddSprite", pre);
        var page = Add<AddTextPage>("AddTextPage", null, false);
        page.photoPrint = pp;
        page.input = new[] { Add<UIInput>("Text1", page.gameObject), Add<UIInput>("Text2", page.gameObject) };
        page.template = new[] { Go("Welcome", page.gameObject), Go("Album", page.gameObject), Go("Plain", page.gameObject) };
        pp.AddTextPage = page.gameObject;
        var par = Add<UploadSelectPar>("garvevik_UploadSelectPar_Panel", null, false); // the width screen and its buttons
        GameObject sizes = par.gameObject, loading = InitApp.static_GameOb[12];
        // The size screen's GO holds the width label, the depth label, the maximum label and the
        // slider; its Sure and Add buttons become children 4 and 5.
        par.GO = new[] { G<UILabel>("W", sizes), G<UILabel>("D", sizes), G<UILabel>("Max", sizes), G<UISlider>("S", sizes) };
        var sure = Add<UploadSelectPar>("UploadSelectPar_Sure_Button", sizes);
        sure.GO = new[] { sizes, loading, PrintScreen };
        Add<UploadSelectPar>("UploadSelectPar_Add_Button", sizes).GO = new[] { sizes, par.GO[3] };
        pp.SelectParPhoto = sizes;
        W(pp);
        // label(i) reads the label at par.GO[i]; index 3 is the slider and has no label.
        Func<int, string> label = i => Text(par.GO[i]);
        Texture2D shot = new Texture2D(1, 1);

        Pick<GoTO>("PrintPhoto_Button");
        Same(crop, Top);
        // 800 x 400 is scaled to 512 x 256, which also sets the crop clip range.
        Until(() => photo.mainTexture != null); // grey, at most 512 wide
        Texture2D tex = (Texture2D)photo.mainTexture;
        // The red channel holds red's grey value, since the photo is shown in grey.
        Equal(Color.red.grayscale, tex.GetPixel(10, 10).r, 2);
        Equal(new Vector4(0, 0, 512, 256), crop.GetComponent<UIPanel>().clipRange);
        Click(Child(crop, 2)); // invert, still at most 512 wide
        Equal(1 - Color.red.grayscale, tex.GetPixel(10, 10).r, 2);
        Equal(512, photo.width);
        Click(Child(crop, 3)); // crop: the frame's area of the screen, scaled to at most 512
        Until(() => Top == dec);
        True(shot.LoadImage(LanralorPublic.imagePrintData));
        // The crop yields a 512 x 255 image.
        Equal(new[] { 512, 255 }, new[] { shot.width, shot.height });

        Until(() => pp.ImageTexture.GetComponent<UITexture>().mainTexture != null);
        Click(pp.BumpToggle[1]);
        // Choosing Out sets imageInvert to 1.
        Equal(1, LanralorPublic.imageInvert);
        Click(Child(pp.AddGrid, 0)); // the add page, back without text: the add button is back
        AndroidBack.BackScene();
        Frame();
        // Leaving the page without text keeps only the add button in the grid.
        Equal("Add_Sprite", ((Transform)Single(pp.AddGrid.transform)).name);
        Click(Child(pp.AddGrid, 0)); // add text: the page sends it back
        Same(page.gameObject, Top);
        page.input[0].value = "Happy birthday";
        Click(page.template[0]);
        Same(dec, Top);
        Frame();
        GameObject added = Child(pp.AddGrid, 0), text = Child(pp.DecorationPanel, 1);
        Equal("Add1_Item0", added.name);
        Equal("Happy birthday", Text(text));
        // "Happy birthday" has 14 characters, and the frame is 25 px per character: 350.
        Equal(14 * 25, Child(text, 0).GetComponent<UISprite>().width);
        Click(added); // select it, colour it red
        Click(Child(pp.ColorGrid, 0));
        Equal(Color.red, text.GetComponent<UILabel>().color);
        Click(Child(pp.AddGrid, 1)); // a second text: one add button, last
        Click(page.template[0]);
        Frame();
        Equal(3, pp.AddGrid.transform.childCount);
        // After two texts, the single add button is last, at index 2.
        Equal("Add_Sprite", Child(pp.AddGrid, 2).name);

        Click(pp.StartPrint); // the photo's area of the screen is captured
        Until(() => Top == sizes);
        True(shot.LoadImage(LanralorPublic.imagePrintData));
        // The capture covers the photo's area on screen: 799 x 398.
        Equal(new[] { 799, 398 }, new[] { shot.width, shot.height });
        Frame();
        Equal("190", label(2)); // the longer side fills the printer's 200 - 10
        Equal("160", label(0)); // 800 / 5
        // Child 5 of the size screen is its Add button, which raises the width by 1, from 160 to
        // 161.
        Click(Child(sizes, 5));
        Frame();
        Equal("161", label(0));
        // a failed request, then (not logged in) an error reply: no model; the loading panel says so, a tap on its shadow closes it
        foreach (string account in new[] { "http://www.printhub.example/gone/", InitApp.Model_account })
        {
            InitApp.Model_account = account;
            Click(sure.gameObject);
            // loadbackFlag marks that the reply, or the failure, has arrived.
            Until(() => LanralorPublic.loadbackFlag);
            Frame();
            Same(sizes, Top);
            Equal(Localization.Get("Request_an_error_return"), Text(loading.GetComponent<PromptString>().GO[0]));
            Click(loading.GetComponent<PromptString>().backSprite);
            False(loading.activeSelf);
        }
        InitApp.User_PHPSESSID = Login("alice@example.com", "alice123");
        Click(sure.gameObject);
        Until(() => Top == PrintScreen);
        False(loading.activeSelf);
        // The model is fetched back from the URL the server returned.
        WWW stl = new WWW(InitApp.modelStlUrl);
        Until(() => stl.isDone);
        True(Facets(stl.bytes) > 12);
        // The file length must match its own facet count: 84 + 50 per facet.
        Equal(84 + 50 * Facets(stl.bytes), stl.bytes.Length);
        // Offset 84 + 20 is the z of facet 0's first corner, after 12 bytes of normal plus its x
        // and y.
        Equal(1f, BitConverter.ToSingle(stl.bytes, 84 + 20)); // raised: the blank capture at the base (sunk: 2.5)

        // A second picture, 300 x 200, checks that the decorate screen shows the new photo and
        // drops the old text.
        Picture(Color.black, 300, 200); // from the start again, another photo: the decorate screen shows it
        Pick<GoTO>("PrintPhoto_Button");
        Until(() => photo.mainTexture.width == 300);
        Click(Child(crop, 3));
        Until(() => Top == dec && pp.ImageTexture.GetComponent<UITexture>().mainTexture.width == 300);
        Equal("Frame", ((Transform)Single(pp.DecorationPanel.transform)).name); // the text is gone
    }

    // ---------- F6 pottery ----------

    [Fact]
    public void PotteryIsShapedDecoratedAndItsMeshSentToPrintFromAThread()
    {
        App();
        // Clears the stored ornament index left in static state by earlier runs.
        PotteryInit.preOrnamentId = 0;
        GameObject pre = Go("Ornaments", null, false), menu = Go("OrnamentMenu", null, false), screen = Go("FingerModel", null, false);
        GameObject[] pipes = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            Mesh m = new Mesh();
            // Each ornament gets its mesh from PotteryInit.Lathe, the same builder the pot uses.
            PotteryInit.Lathe(m, 0.5f, 1);
            pipes[i] = Solid("pPipe" + (i + 1), pre, m);
            Add<TweenPosition>(pipes[i]); Add<setOrnament>(pipes[i]);
        }
        // FingerModel's GO holds Tools, Pot, the ornament menu and Leftovers, in that order.
        screen.AddComponent<FingerModel>().GO = new[] { Go("Tools", screen, false), Go("Pot", screen, false), menu, Go("Leftovers", screen) };
        GameObject pot = Solid("Model", Child(screen, 1), new Mesh());
        pot.tag = "PotteryModel";
        Add<PotteryInit>(pot); Add<PotteryDeform>(pot);
        // Each pottery button opens the ornament menu through its GO.
        Func<string, GameObject> button = n => { var b = Add<ButtonOnclick>(n, screen); b.GO = new[] { menu }; return b.gameObject; };
        GameObject decorate = button("CreatePottery_Decoration_Button"), reset = button("CreatePottery_Reset_Button");
        GameObject print = button("CreatePottery_Print_Button"), adjustPrint = button("Print_ModelAdjust_More_Button");
        GameObject[] pick = new GameObject[8];
        // Each of the eight menu buttons can place any of the eight ornament prefabs.
        for (int i = 0; i < 8; i++) { var so = Add<selectOrnament>("Button" + (i + 1), menu); so.prefabs = pipes; so.go = menu; pick[i] = so.gameObject; }
        GameObject open = G<GoTO>("FingerModeling_Button");
        open.GetComponent<GoTO>().GO = new[] { screen };

        Click(open);
        Frame();
        Touch(600, 640, TouchPhase.Moved, 40, 0); Frame(); // pull out: more belly
        Touch(600, 640, TouchPhase.Moved, 0, 20); Frame(); // pull up: taller
        // A sideways pull of 40 px gives curve scale 1.2, and an upward pull of 20 px gives height
        // scale 1.1.
        Equal(1.2f, PotteryDeform.currentCurveScale, 3);
        Equal(1.1f, PotteryDeform.currentHeightScale, 3);
        // The bare pot is 2 high, as the reset check shows, so 2 * 1.1 = 2.2.
        Equal(2.2f, pot.GetComponent<MeshFilter>().mesh.bounds.size.y, 3);

        Click(decorate);
        Click(pick[1]); // pPipe2 takes the bare pot's place
        Click(decorate);
        Click(pick[3]); // then pPipe4 replaces pPipe2
        Frame();
        // The ornament replaces the pot, so the pot is hidden and the menu closes.
        False(pot.activeInHierarchy || menu.activeSelf);
        GameObject pipe = GameObject.Find("pPipe4");
        Same(pipe, PotteryInit.preOrnamentGO);
        Equal(4, InitApp.FingerModelFlag);
        Equal(2.2f, pipe.GetComponent<MeshFilter>().mesh.bounds.size.y, 3); // fitted to the pot

        // An empty height and zero machines mean no printer is bound.
        InitApp.Machines_Actual_H = ""; // no printer bound: the printer notice
        InitApp.Mac_Quan = "0";
        Click(adjustPrint);
        // static_GameOb[19] is the printer notice.
        Same(InitApp.static_GameOb[19], Top);
        AndroidBack.BackScene(); // back from the notice
        Click(print); // the ornament's mesh and the ring
        Until(() => Top == PrintScreen);
        int tris = pipe.GetComponent<MeshFilter>().mesh.triangles.Length / 3;
        // The STL holds the ornament's triangles plus 120 ring facets.
        Equal(tris + 120, Facets(LanralorPublic.stlData));
        Equal(84 + 50 * (tris + 120), LanralorPublic.stlData.Length);
        // Byte offset of facet f, slot k: slot 0 is the normal and slots 1 to 3 are the corners,
        // 12 bytes each.
        Func<int, int, Vector3> at = (f, k) => { int o = 84 + 50 * f + 12 * k; byte[] d = LanralorPublic.stlData;
            return new Vector3(BitConverter.ToSingle(d, o), BitConverter.ToSingle(d, o + 4), BitConverter.ToSingle(d, o + 8)); };
        for (int f = tris; f < tris + 120; f++) // each ring facet's normal follows its corners
        {
            Vector3 n = at(f, 0), c = Vector3.Cross(at(f, 2) - at(f, 1), at(f, 3) - at(f, 1));
            // A dot product above 0.99 times both lengths keeps the normal within about 8 degrees
            // of the corners' cross product.
            True(Vector3.Dot(n, c) > 0.99f * n.magnitude * c.magnitude, "ring facet " + (f - tris));
        }
        Equal(1, LanralorPublic.printFlag);

        // Back from the print screen; reset destroys the ornament and brings back the bare pot at
        // height 2.
        AndroidBack.BackScene(); // from the print screen: reset, back to the bare pot
        Click(reset);
        Frame();
        False(pipe);
        True(pot.activeInHierarchy);
        Equal(2f, pot.GetComponent<MeshFilter>().mesh.bounds.size.y, 3);
    }
}
