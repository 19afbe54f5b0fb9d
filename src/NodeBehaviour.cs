/*
 * Makes a placeable map structure that links to nearby nodes, spends energy over time to be built,
 * upgraded or researched, and reports each change through events. Before placement,
 * StartUpdatePrebuldLinks refreshes dotted preview links every frame, and trigger overlaps tint
 * the node red. StartBuilding is refused while the node overlaps something. PlaceOnMap adds the
 * node to the map, switches its layer and removes its Rigidbody2D; BuildingRoutine then draws
 * energy one unit at a time through EnergyProgressRoutine until level 1. Committed links are held
 * by both ends, while NeighboursNodes tracks how many connections a node has.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

public abstract class NodeBehaviour : SpaceObjectBehaviour, IDraggableWorldObject, ISelectableWorldObject, ILinkable {
    // Обюьект сам создаёт ссылки на соседний объект он же и разрывает
    public const float NODES_CONNECTION_DISTANCE = 4.0F;

    /// <summary>
    /// Raised by the EnergyBalance setter, and again on every cooldown step while an energy process
    /// waits for a deficit to clear.
    /// </summary>
    public event System.Action<NodeBehaviour> onEnergyBalanceChanged;
    public event System.Action<NodeBehaviour, Process> onProcessProgressChanged;
    public event System.Action<NodeBehaviour> onLevelChanged;
    public event System.Action<NodeBehaviour> onBuildingFinished;
    public event System.Action<NodeBehaviour> onUpgradingFinished;
    /// <summary>
    /// Carries the mineral amount that Recycle has just credited.
    /// </summary>
    public event System.Action<int> onRecycled;

    [SerializeField] private UVBar healthCircle;

    [SerializeField] private PlayableClip buildSound;
    [SerializeField] private PlayableClip upgradeSound;

    private Rigidbody2D rigidBody2D;

    private const float PROCESS_COOLDOWN = 0.5F;
    /// <summary>
    /// Both wait objects are reused: delay is given a new duration before each yield, so one
    /// instance serves every wait.
    /// </summary>
    private readonly WaitForGameSeconds delay = new WaitForGameSeconds();
    private readonly WaitForGameTimeChange pauseProcess = new WaitForGameTimeChange();

    /// <summary>
    /// NeighboursNodes is what limits connections through maxNeighboursCount, while Links holds the
    /// line objects, including uncommitted preview links.
    /// </summary>
    private List<NodeBehaviour> m_neighboursNodes;
  
    private List<NodeLinker> m_links;

    private bool m_isCollided;
    private float m_energyBalance;

    private int m_level;

    public AnchorPointBehaviour uiAnchorPoint;

    private Process m_currentProcess;
    private NodeFeatureBase[] m_features;

    private Color defaultNodeColor;
    private SpriteRenderer spriteRenderer;

    /// <summary>
    /// Being a byte, this can be at most 255; WeaponStructure lowers it to 1.
    /// </summary>
    protected byte maxNeighboursCount = 255;

    public Process CurrentProcess {
        get {
            // Created on first read, so callers never get null.
            if (m_currentProcess == null) { m_currentProcess = new Process(); }
            return m_currentProcess;
        }
    }

    public ObjectLevelData CurrentLevelData {
        // Looked up by the current Level; a node that is not yet built sits at level 0.
        get { return objectData.GetLevelData(Level); }
    }

    protected override void OnHealthChanged() {
        base.OnHealthChanged();
        if (healthCircle == null) { return; }
        // Fills the ring with the ratio of Health to MaxHealth.
        healthCircle.SetProgress(Health / MaxHealth);
    }

    public bool IsBuilded() { return Level > 0; }

    public float EnergyBalance {
        get { return m_energyBalance; }
        set {
            m_energyBalance = value;
            if (onEnergyBalanceChanged == null) { return; }
            onEnergyBalanceChanged(this);
        }
    }

    public Color Color {
        get { return spriteRenderer.color; }
        set {
            spriteRenderer.color = value;
            // Keeps the health ring in the node's tint, including the red tint used for
            // collisions.
            if (healthCircle != null) { healthCircle.Color = value; }
        }
    }

    public int Level {
        get { return m_level; }
        private set {
            m_level = value;

            if (onLevelChanged == null) { return; }
            onLevelChanged(this);
        }
    }

    /// <summary>
    /// Traced values: an unbuilt node at level 0 gives 2, a built node at level 1 gives 2, and
    /// level 2 gives 3.
    /// </summary>
    public int ActualNextLevel { get { return IsBuilded() ? Level + 1 : Level + 2; } }

    public NodeFeatureBase[] Features {
        get {
            // The components are gathered once, but RefreshInfo still runs on every read.
            if (m_features == null) { m_features = GetComponents<NodeFeatureBase>(); }

            for (int i = 0; i < m_features.Length; i++) { m_features[i].RefreshInfo(); }

            return m_features;
        }
    }

    public Vector3 LinkPosition { get { return transform.position; } }
    /// <summary>
    /// The built layer marks a placed node; PlaceOnMap sets it.
    /// </summary>
    public bool IsPlacedOnMap { get { return gameObject.layer == Game.BUILDED_LAYER; } }

    public bool IsCollided {
        get { return m_isCollided; }
        private set {
            m_isCollided = value;

            // Once PlaceOnMap destroys the Rigidbody2D, Unity's null check fails here, so a placed
            // node no longer calls OnCollision or changes colour on overlap.
            if (rigidBody2D != null) {
                OnCollision(m_isCollided);
                Color = m_isCollided ? Constants.Colors.redColor : defaultNodeColor;
            }
        }
    }
    /// <summary>
    /// Hook for subclasses. It is called only while the node still has its Rigidbody2D.
    /// </summary>
    protected virtual void OnCollision(bool collision) { }

    public List<NodeBehaviour> NeighboursNodes {
        get {
            if (m_neighboursNodes == null) { m_neighboursNodes = new List<NodeBehaviour>();}
            return m_neighboursNodes;
        }
        private set { m_neighboursNodes = value; }
    }

    public List<NodeLinker> Links {
        get {
            if (m_links == null) { m_links = new List<NodeLinker>(); }
            return m_links;
        }
        private set { m_links = value; }
    }

    protected override void Awake() {
        base.Awake();

        rigidBody2D = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    protected virtual void Start() {
        // Records the sprite colour set on the prefab, which is restored when a collision ends.
        Color = defaultNodeColor = spriteRenderer.color;
    }

    /// <summary>
    /// Searches the list in order and returns the first link with node at one of its ends, or null
    /// if there is none.
    /// </summary>
    private NodeLinker GetLinkToNode(NodeBehaviour node) {
        for (int i = 0; i < Links.Count; i++) {
            if (!Links[i].ConnectedWith(node)) { continue; }
            return Links[i];
        }

        return null;
    }

    /// <summary>
    /// The new link is recorded only on this node; the other end adds it when
    /// ConnectWithLinkedNodes commits the links.
    /// </summary>
    private void LinkWith(NodeBehaviour node) {
        NodeLinker link = PoolManager.GetFromPool(PrefabsFactory.Instance.GetPrefab<NodeLinker>(), Game.Instance.map);
        link.Init(this, node);
        Links.Add(link);
    }

    /// <summary>
    /// Commits the preview links. Collided links are destroyed and dropped, the rest get the
    /// default style, both ends become neighbours of each other, and the far end also stores the
    /// link.
    /// </summary>
    private void ConnectWithLinkedNodes() {
        List<NodeLinker> links = new List<NodeLinker>();

        for (int i = 0; i < Links.Count; i++) {
            if (Links[i].IsCollided) {
                Links[i].Destroy();
                continue;
            }

            links.Add(Links[i]);
            Links[i].SetStyle(LineStyle.DEFAULT);
        }

        Links = links;
        foreach (var linker in Links) {
            linker.FirstNode.NeighboursNodes.Add(linker.SecondNode);
            linker.SecondNode.NeighboursNodes.Add(linker.FirstNode);

            // Adds the link to whichever end is not this node, because this node already holds it.
            if (linker.FirstNode != this) {
                linker.FirstNode.Links.Add(linker);
            } else if (linker.SecondNode != this) {
                linker.SecondNode.Links.Add(linker);
            }

            // The obstacles layer marks a committed link.
            linker.gameObject.layer = Game.OBSTACLES_LAYER;
        }
    }

    private void DisconnectWithLinkedNode(NodeBehaviour node) {
        if (this == node) {
            Debug.Log("Can't disconnect with self");
            return;
        }

        for (int i = 0; i < Links.Count; i++) {
            var link = Links[i];
            // Only the first matching link is removed before the method returns.
            if (!link.ConnectedWith(node)) { continue; }

            NeighboursNodes.Remove(node);
            Links.RemoveAt(i);
            if (node != null) { node.Links.Remove(link); }

            link.Destroy();
            return;
        }
    }

    // Иногда может появлятся ссылка без второго конца. Удаляем её в таком случаи
    private void ClearNullableLinks() {
        // Each call removes at most one dangling link. Both connection methods call it once before
        // relinking.
        for (int i = 0; i < Links.Count; i++) {
            var link = Links[i];
            if (!link.ConnectedWith(null)) { continue; }

            Links.RemoveAt(i);

            link.Destroy();
            return;
        }
    }

    /// <summary>
    /// Destroys every link object but does not touch other nodes' Links or NeighboursNodes;
    /// ClearNeighbours first has each neighbour drop its own side.
    /// </summary>
    private void ClearLinks() {
        for (int i = 0; i < Links.Count; i++) {
            var link = Links[i];
            if (link == null) { continue; }
            link.Destroy();
        }

        Links.Clear();
    }

    private void ClearNeighbours() {
        // Each neighbour drops this node from its neighbours and removes the shared link from both
        // Links lists, destroying it; ClearLinks then destroys whatever links remain here.
        for (int i = 0; i < NeighboursNodes.Count; i++) { NeighboursNodes[i].DisconnectWithLinkedNode(this); }
        ClearLinks();
    }

    protected virtual bool CanConnectToNode(NodeBehaviour otherNode) { return true; }

    /// <summary>
    /// Counts neighbours rather than links, so uncommitted preview links do not use up connection
    /// slots.
    /// </summary>
    private bool HaveFreeConnections() { return NeighboursNodes.Count < maxNeighboursCount; }

    public void SetWorldPosition(Vector3 worldPosition) { transform.position = worldPosition; }

    private static bool NeedToConnectNodes(NodeBehaviour nodeOne, NodeBehaviour nodeTwo) {
        // The comparison is strict: centres 3.5 units apart connect, but centres exactly 4 units
        // apart do not.
        return nodeOne != nodeTwo && Vector3.Distance(nodeOne.transform.position, nodeTwo.transform.position) < NODES_CONNECTION_DISTANCE;
    }

    [ContextMenu("DestroyImmediate")]
    public override void DestroyImmediate() {
        // Set first, so IsDestroyed is already true while neighbours, the map and destroy
        // listeners are notified.
        IsDestroyed = true;
        ClearNeighbours();
        Game.Instance.map.Remove(this);
        OnObjectDestroy(this);
        Destroy(gameObject);
    }

    /// <summary>
    /// For every other map node that has a free slot and whose area lies within
    /// NODES_CONNECTION_DISTANCE, refreshes the existing link as a dotted line or creates a new
    /// one. Any other node loses its link to this node. Passing true for link commits the result.
    /// </summary>
    protected void ConnectWithAllNodes(bool link, SpaceObjectCategoty spaceObjectCategory = SpaceObjectCategoty.NONE) {
        ClearNullableLinks();

        float distanceToN;
        NodeLinker linker;

        foreach (NodeBehaviour node in Game.Instance.map.NodeStructures) {
            if (this == node) { continue; }
            distanceToN = node.Area.Distance(transform.position);

            if (node.HaveFreeConnections() && distanceToN < NODES_CONNECTION_DISTANCE) {
                linker = GetLinkToNode(node);

                if (linker != null) {
                    linker.UpdatePositions();
                    // The dotted style marks a preview; ConnectWithLinkedNodes restores the
                    // default style.
                    linker.SetStyle(LineStyle.DOTTED);
                } else {
                    LinkWith(node);
                }
            } else {
                DisconnectWithLinkedNode(node);
            }
        }

        if (link) { ConnectWithLinkedNodes(); }
    }

    /// <summary>
    /// Chooses the closest node of the given category that has a free slot and whose straight line
    /// to this node crosses no existing link. Example: with candidates at 3 and 5 units, the one at
    /// 3 is chosen, and because 3 is under 4 its link is reused or made. If the nearest were at 5,
    /// all neighbours would be cleared.
    /// </summary>
    protected void ConnectWithNearestNode(bool link, SpaceObjectCategoty category = SpaceObjectCategoty.NONE) {
        float distance; float minDistance = float.MaxValue; NodeBehaviour target = null;
        ClearNullableLinks();

        foreach (NodeBehaviour node in Game.Instance.map.NodeStructures) {
            // With category NONE every node is skipped, so target stays null and the node ends up
            // unlinked.
            if (this == node || !node.HaveFreeConnections() || node.objectData.category != category || category == SpaceObjectCategoty.NONE) { continue; }

            distance = node.Area.Distance(transform.position);
            if (distance < minDistance && CanCreateLinkWihoutIntersection(this, node)) {
                minDistance = distance;
                target = node;
            }
        }

        // minDistance stays at float.MaxValue when no candidate qualifies, and that case also
        // falls through to ClearNeighbours.
        if (minDistance < NODES_CONNECTION_DISTANCE) {
            NodeLinker linker = GetLinkToNode(target);

            if (linker != null) {
                linker.UpdatePositions();
                linker.SetStyle(LineStyle.DOTTED);
            } else {
                // A node linked this way keeps at most one link, because older links are destroyed
                // before the new one is made.
                ClearLinks();
                LinkWith(target);
            }
        } else {
            ClearNeighbours();
        }

        if (link) { ConnectWithLinkedNodes(); }
    }

    /// <summary>
    /// Tests the segment from n1 to n2 against every link of every map node. Committed links sit on
    /// both of their ends, so they are tested twice, which does not change the result.
    /// </summary>
    private bool CanCreateLinkWihoutIntersection(NodeBehaviour n1, NodeBehaviour n2) {
        NodeBehaviour node = null;

        for (int i = 0; i < Game.Instance.map.NodeStructures.Count; i++) {
            node = Game.Instance.map.NodeStructures[i];
            for (int j = 0; j < node.Links.Count; j++) {
                if (Extensions.IsLinePartsIntersected(node.Links[j].StartPos, node.Links[j].EndPos, n1.transform.position, n2.transform.position)) { return false; }
            }
        }

        return true;
    }

    public void PlaceOnMap() {
        Game.Instance.map.Add(this);
        // The built layer also makes IsDraggable false and ends UpdateTempLinksRoutine.
        gameObject.layer = Game.BUILDED_LAYER;

        if (rigidBody2D != null) { Destroy(rigidBody2D); }
    }

    /// <summary>
    /// Returns false and leaves the node unplaced while it overlaps something. Otherwise it places
    /// the node and starts the energy-funded build.
    /// </summary>
    public bool StartBuilding() {
        bool canbuild = false;
        if (!IsCollided) {
            PlaceOnMap();
            StartCoroutine(BuildingRoutine());
            canbuild = true;
        }

        return canbuild;
    }

    public void UpgradeImmediate() {
        // Raises onLevelChanged through the Level setter, then applies the new level's stats, then
        // raises onUpgradingFinished.
        if (IsUpgradable()) {
            Level += 1;
            OnFinishUpgradingProcess();
            if (onUpgradingFinished != null) {
                onUpgradingFinished(this);
            }
        }
    }

    /// <summary>
    /// Skips the energy process: reloads objectData for ObjectType, sets the level directly, then
    /// runs the start and finish hooks in the same order BuildingRoutine does.
    /// </summary>
    public void BuildImmediate(int level) {
        PlaceOnMap();
        objectData = ObjectsData.Instance.GetObjectDataByType(ObjectType);
        Level = level;
        OnStartBuildingProcess();
        OnFinishBuildingProcess();
    }

    public bool IsUpgradable() {
        // An unbuilt node counts as level 1. Example with 3 levels: a built node at level 2 can be
        // upgraded, one at level 3 cannot.
        int curLevel = IsBuilded() ? Level : Level + 1;
        return curLevel < objectData.levels.Count;
    }

    public void StartUpdatePrebuldLinks() { StartCoroutine(UpdateTempLinksRoutine()); }

    private IEnumerator UpdateTempLinksRoutine() {
        // Waits one frame before the first refresh.
        yield return null;
        // Repeats UpdateTempLinks at the end of every frame until PlaceOnMap switches the layer.
        while (!IsPlacedOnMap) {
            UpdateTempLinks();
            yield return new WaitForEndOfFrame();
        }
    }

    protected virtual void UpdateTempLinks() { }
    
    private IEnumerator BuildingRoutine() {
        CurrentProcess.Init(ProcessType.BUILDING);
        OnStartBuildingProcess();

        int levelAfterBuilding = 1;
        // Building costs the energy listed for level 1.
        int needEnergy = objectData.GetLevelData(levelAfterBuilding).energyRequired;

        if (onProcessProgressChanged != null) { onProcessProgressChanged(this, CurrentProcess); }
        yield return StartCoroutine(EnergyProgressRoutine(needEnergy, CurrentProcess));

        // Cleared before Level changes, so onLevelChanged listeners already see the process as
        // idle.
        CurrentProcess.type = ProcessType.NONE;

        Level = levelAfterBuilding;
        buildSound.Play();

        OnFinishBuildingProcess();
    }

    /// <summary>
    /// Spends needEnergy one unit at a time. Each step waits for a non-negative balance, yields
    /// pauseProcess and takes 1 from EnergyBalance; if that leaves the balance negative, it waits
    /// in steps of PROCESS_COOLDOWN / localTimeScale until other code raises it again. Example:
    /// needEnergy 3 at time scale 1 gives progress 1/3, 2/3 and then 1, with 0.5 between steps and
    /// no wait after the last.
    /// </summary>
    private IEnumerator EnergyProgressRoutine(int needEnergy, Process process) {
        // A cost of zero or less completes at once with progress 1.
        if (needEnergy <= 0) {
            process.progress = 1;
            if (onProcessProgressChanged != null) { onProcessProgressChanged(this, process); }
            yield break;
        }

        float progr = 0;
        while (progr < needEnergy) {
            if (EnergyBalance < 0F) {
                yield return null;
                continue;
            }

            yield return pauseProcess;

            EnergyBalance -= 1.0F;

            while (EnergyBalance < 0.0F) {
                delay.Update(PROCESS_COOLDOWN / localTimeScale);
                yield return delay;

                // Raised again on every cooldown step while the balance stays negative.
                if (onEnergyBalanceChanged != null) { onEnergyBalanceChanged(this); }
            }

            progr += 1.0F;

            process.progress = progr / needEnergy;

            if (onProcessProgressChanged != null) { onProcessProgressChanged(this, process); }

            delay.Update(progr >= needEnergy ? 0.0F : PROCESS_COOLDOWN / localTimeScale);
            yield return delay;
        }
    }

    protected virtual void OnFinishBuildingProcess() {
        if (onBuildingFinished != null) { onBuildingFinished(this); }
        Game.Instance.events.onNodeBuilded.Publish(this);
    }

    protected virtual void OnStartBuildingProcess() { }

    protected virtual void OnFinishUpgradingProcess() {
        // Stats come from the new level's prefab, and health is refilled to the new maximum.
        SpaceObjectBehaviour prefab = CurrentLevelData.objectPrefab;
        MaxHealth = prefab.MaxHealth;
        Health = MaxHealth;
    }

    public void Recycle() {
        // The reward comes from the current level's data.
        Game.Instance.resources.Add(ResourceType.MINERAL, CurrentLevelData.recycleReward, true);
        if (onRecycled != null) { onRecycled(CurrentLevelData.recycleReward); }
        DestroyImmediate();
    }

    public void StartCustomResearch(NodeFeatureBase research) { StartCoroutine(CustomResearchRoutine(research)); }

    /// <summary>
    /// Runs the same energy loop as building, using the research's cost. The research is applied
    /// only after the loop completes, and then the idle process is reported.
    /// </summary>
    private IEnumerator CustomResearchRoutine(NodeFeatureBase research) {
        CurrentProcess.Init(research.processType);

        int needEnergy = research.energyCost;

        if (onProcessProgressChanged != null) { onProcessProgressChanged(this, CurrentProcess); }
        yield return StartCoroutine(EnergyProgressRoutine(needEnergy, CurrentProcess));

        research.ApplyResearch();

        CurrentProcess.type = ProcessType.NONE;
        if (onProcessProgressChanged != null) { onProcessProgressChanged(this, CurrentProcess); }

        upgradeSound.Play();
    }

    private void OnTriggerStay2D(Collider2D other) {
        // Abilities never count as blocking placement.
        if (other.gameObject.layer == Game.ABILITIES_LAYER) { return; }

        // Set again on every physics step while an overlap lasts; any single exit clears it.
        IsCollided = true;
    }

    private void OnTriggerExit2D() { IsCollided = false; }

    /// <summary>
    /// True only until PlaceOnMap switches the node to the built layer.
    /// </summary>
    public bool IsDraggable { get { return gameObject.layer == Game.NOT_BUILDED_LAYER; } }

    public virtual void OnWorldSelect() { Game.Instance.events.objectSelected.Publish(this); }
    public virtual void OnWorldDeselect() { Game.Instance.events.objectDeselected.Publish(this); }

    public void OnWorldDragBegin() { Game.Instance.events.dragBegin.Publish(this); }
    public virtual void OnWorldDrag() { }
    /// <summary>
    /// Cancelling a drag removes the unplaced node entirely.
    /// </summary>
    public void OnWorldDragCancel() { DestroyImmediate(); }
    public virtual void OnWorldDragFinish() { Game.Instance.events.dragFinish.Publish(this); }

    /// <summary>
    /// Shared flag on WorldInputsManager that is held true for the length of a pointer drag.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData) { WorldInputsManager.Instance.isDragOverWorldObject = true; }
    public void OnEndDrag(PointerEventData eventData) { WorldInputsManager.Instance.isDragOverWorldObject = false; }
    public void OnDrag(PointerEventData eventData) { }
}
