/*
 * Edits a layout whose components refer to one another by name in four attachment directions.
 * Lookups resolve those names against Layout.Components, and the neighbor, way and border queries
 * build on them to walk chains of attached components. Insert, ResetAttachments, RemoveComp and
 * ChangeCompName rewrite the name links so neighboring components stay connected. Size changes go
 * through SetLengthTypeAndValue and UpdateSizes, which rescale fixed lengths along every
 * edge-to-edge way so that they share 100 units. Names act as keys, so each component needs a
 * distinct name.
 */
using Melmedex.ACT.Core.XmlDataModel.UI;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Utilities;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Core.UI
{
    public class LayoutModifier
    {
        public Layout Layout { get; private set; }

        public LayoutModifier(Layout layout)
        {
            this.Layout = layout;
        }
        /// <summary>
        /// Returns null when the attachment in dir is empty or names no component in the layout,
        /// which ends the chain walked by GetAttachComponents.
        /// </summary>
        public Component GetAttachComponent(Component c, AttachmentDirection dir)
        {
            return GetComponent(c.GetAttachment(dir));
        }

        /// <summary>
        /// Follows links in dir one step at a time, yielding each component until a link resolves
        /// to null; the start itself is not yielded.
        /// </summary>
        public IEnumerable<Component> GetAttachComponents(Component c, AttachmentDirection dir)
        {
            for (Component curComp = GetAttachComponent(c, dir); curComp != null; curComp = GetAttachComponent(curComp, dir))
            {
                yield return curComp;
            }
        }

        /// <summary>
        /// Union drops duplicates, so a component reached on both sides appears once.
        /// </summary>
        public IEnumerable<Component> GetAttachComponentsTwoSide(Component c, AttachmentDirection dir)
        {
            return GetAttachComponents(c, dir).Union(GetAttachComponents(c, dir.GetSymetric()));
        }

        public Component GetComponent(string name)
        {
            return Layout.Components.FirstOrDefault(c => c.Name == name);
        }
        /// <summary>
        /// Null both when the name is unknown and when the component is not a PanelComponent.
        /// </summary>
        public PanelComponent GetPanel(string name)
        {
            return GetComponent(name) as PanelComponent;
        }

        /// <summary>
        /// Finds the components on the dir side of comp that point back at it: their attachment in
        /// dir's symmetric direction must resolve to this very instance.
        /// </summary>
        public IEnumerable<Component> GetComponentsAttachedTo(Component comp, AttachmentDirection dir)
        {
            AttachmentDirection symDir = dir.GetSymetric();

            return Layout.Components.Where(otherComp => GetComponent(otherComp.GetAttachment(symDir)) == comp);
        }
        /// <summary>
        /// Merges the link comp holds in dir with the back links from GetComponentsAttachedTo; the
        /// HashSet removes the duplicate when two components point at each other.
        /// </summary>
        public List<Component> GetNeighbors(Component comp, AttachmentDirection dir)
        {
            HashSet<Component> neighborSet = new HashSet<Component>();
            Component attachComp = GetComponent(comp.GetAttachment(dir));
            if (attachComp != null)
            {
                neighborSet.Add(attachComp);
            }
            foreach (var c in GetComponentsAttachedTo(comp, dir))
            {
                neighborSet.Add(c);
            }
            return neighborSet.ToList();
        }

        /// <summary>
        /// Depth-first traversal from start that records the neighbor list of every component
        /// reachable in dir; the ContainsKey check expands each component once, even when several
        /// paths reach it.
        /// </summary>
        public Dictionary<Component, List<Component>> GetNeighborsPerComp(Component start, AttachmentDirection dir)
        {
            Dictionary<Component, List<Component>> dict = new Dictionary<Component, List<Component>>();
            Stack<Component> stack = new Stack<Component>();
            stack.Push(start);
            while (stack.Count > 0)
            {
                var curComp = stack.Pop();
                if (!dict.ContainsKey(curComp))
                {
                    var neighbors = GetNeighbors(curComp, dir);
                    dict.Add(curComp, neighbors);
                    foreach (var neighbor in neighbors)
                    {
                        stack.Push(neighbor);
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Enumerates every path from start that follows neighbors in dir until it reaches a
        /// component with no neighbors. Each stack entry pairs a component with the index of the
        /// next neighbor to try, and an entry whose index has passed its list is popped. The way is
        /// built by enumerating the stack top first, so it runs from the end component back to
        /// start.
        /// </summary>
        public IEnumerable<List<Component>> GetWays(Component start, AttachmentDirection dir)
        {
            Dictionary<Component, List<Component>> neighborsDict = GetNeighborsPerComp(start, dir);
            Stack<Pair<Component, int>> stack = new Stack<Pair<Component, int>>();
            stack.Push(new Pair<Component, int>(start, 0));
            while (stack.Any())
            {
                var cur = stack.Peek();
                var neighbors = neighborsDict[cur.First];
                if (cur.Second >= neighbors.Count)
                {
                    // A zero index here means the component has no neighbors, so the stack holds a
                    // complete path.
                    if (cur.Second == 0)
                    {
                        List<Component> completComps = new List<Component>();
                        foreach (var comp in stack)
                        {
                            completComps.Add(comp.First);
                        }
                        yield return completComps;
                    }
                    stack.Pop();

                }
                else
                {
                    // Descends into the next neighbor, then advances the current entry's index so
                    // the following pass tries the one after it.
                    stack.Push(new Pair<Component, int>(neighbors[cur.Second], 0));
                    cur.Second++;
                }
            }
        }
        /// <summary>
        /// Starts a way at each component with no attachment in dir and walks in the opposite
        /// direction, so each way crosses the layout.
        /// </summary>
        List<List<Component>> GetAllWays(AttachmentDirection dir)
        {
            AttachmentDirection symDir = dir.GetSymetric();
            List<List<Component>> result = new List<List<Component>>();
            foreach (Component comp in GetBorderComponents(dir))
            {
                result.AddRange(GetWays(comp, symDir).ToList());
            }
            return result;
        }
        /// <summary>
        /// A null or empty attachment in dir marks a component on that edge of the layout.
        /// </summary>
        public IEnumerable<Component> GetBorderComponents(AttachmentDirection dir)
        {
            return Layout.Components.Where(component => string.IsNullOrEmpty(component.GetAttachment(dir)));
        }

        /// <summary>
        /// Places component between target and whatever lay beyond target in dir. Components that
        /// pointed back at target from that side are redirected to component, which takes over
        /// target's outward link. A component already in the layout is removed first, which resets
        /// its old links and rebalances sizes.
        /// </summary>
        public void Insert(Component component, AttachmentDirection dir, Component target, ComponentLengthType lengthType, float lengthValue)
        {
            if (Layout.Components.Contains(component))
            {
                RemoveComp(component);
            }
            Layout.Components.Add(component);
            List<Component> attachedComps = GetComponentsAttachedTo(target, dir).ToList();
            AttachmentDirection symDir = dir.GetSymetric();
            foreach (Component c in attachedComps)
            {
                c.SetAttachment(symDir, component.Name);
            }
            // Target's outward link must be read before the next line overwrites it with
            // component's name.
            component.SetAttachment(dir, target.GetAttachment(dir));
            target.SetAttachment(dir, component.Name);
            component.SetAttachment(symDir, target.Name);
            foreach (AttachmentDirection dir2 in dir.GetOrthos())
            {
                component.SetAttachment(dir2, target.GetAttachment(dir2));
            }
            // Rescales fixed lengths along dir; the cross-axis length copied from target below
            // gets no rescale.
            SetLengthTypeAndValue(component, dir, lengthType, lengthValue);
            {
                AttachmentDirection orthoDir = dir.GetOrthos().First();
                component.SetLengthTypeForDirection(orthoDir,
                    target.GetLengthTypeForDirection(orthoDir));
                component.SetLengthValueForDirection(orthoDir,
                    target.GetLengthValueForDirection(orthoDir));
            }
        }


        /// <summary>
        /// Detaches targetComp, relinking each component that pointed back at it to a substitute
        /// beyond targetComp.
        /// </summary>
        public void ResetAttachments(Component targetComp)
        {
            List<System.Tuple<Component, AttachmentDirection, Component>> changes = new List<System.Tuple<Component, AttachmentDirection, Component>>();
            // Casting 0 to 3 covers the four directions.
            for (int i = 0; i < 4; i++)
            {
                AttachmentDirection dir = (AttachmentDirection) i;
                AttachmentDirection symDir = dir.GetSymetric();
                IEnumerable<Component> attachedComps = GetComponentsAttachedTo(targetComp, dir);

                // A substitute is any other neighbor, on the target's side, of one of the attached
                // components; the first one found serves all of them.
                Component compCanBeRemovedDir = null;
                foreach (Component neighborComp in attachedComps)
                {
                    List<Component> oldNeighbors = GetNeighbors(neighborComp, symDir);
                    var oldNeighborsNoTarget = oldNeighbors.Where(n => n != targetComp);
                    if (oldNeighborsNoTarget.Any())
                    {
                        compCanBeRemovedDir = oldNeighborsNoTarget.FirstOrDefault();
                        break;
                    }
                }
	            // Changes are recorded, not applied, so every neighbor and way query in this loop
	            // sees the unmodified links.
	            foreach (Component attachedComp in attachedComps)
	            {
	                if (compCanBeRemovedDir != null)
	                {
	                    changes.Add(new System.Tuple<Component, AttachmentDirection, Component>
                            (attachedComp, symDir, compCanBeRemovedDir));
	                }
                    else
                    {
 
	                    // Without a substitute, each way from the attached component is scanned;
	                    // since ways list the end first, LastOrDefault picks the component nearest
	                    // the start other than targetComp and the attached component. A null
	                    // result is recorded too, clearing the link, and the scan stops at the
	                    // first non-null one.
	                    var ways = GetWays(attachedComp, symDir);
                        foreach (List<Component> way in ways)
                        {
                            Component comp = way.LastOrDefault(c => c != targetComp && c != attachedComp);

                            changes.Add(new System.Tuple<Component, AttachmentDirection, Component>
                                        (attachedComp, symDir, comp));
                            if (comp != null)
                            {
                                break;
                            }
                        }
                    }
	            }
            }

            foreach (var t in changes)
            {
                t.Item1.SetAttachment(t.Item2, t.Item3 == null ? null : t.Item3.Name);
            }
            // Cleared after the changes so targetComp no longer counts as anyone's neighbor.
            targetComp.LeftAttachment = targetComp.RightAttachment = targetComp.BottomAttachment = targetComp.TopAttachment = null;


            // Freeing a fixed length leaves space unassigned, so every way on that axis is
            // rescaled with nothing pinned.
            if (targetComp.WidthType == ComponentLengthType.Fixed)
            {
                UpdateSizes(null, AttachmentDirection.Left);
            }
            if (targetComp.HeightType == ComponentLengthType.Fixed)
            {
                UpdateSizes(null, AttachmentDirection.Top);
            }
        }

        /// <summary>
        /// For each way, rescales the fixed lengths not yet in updatedComps so that, with the
        /// already updated fixed ones, they sum to 100 in their current proportions. Example: fixed
        /// A = 30 already updated, B = 20, C = 20: the sum becomes 40 and the space 70, so B and C
        /// each get 0.5 × 70 = 35. The shared list keeps later ways from rescaling them again.
        /// </summary>
        void UpdateSize(IEnumerable<List<Component>> ways, List<Component> updatedComps, AttachmentDirection dir)
        {
            foreach (List<Component> way in ways)
            {
                IEnumerable<Component> fixedComps = way.Where(c => c.GetLengthTypeForDirection(dir) == ComponentLengthType.Fixed);
                float compsValuesSum = fixedComps.Sum(c => c.GetLengthValueForDirection(dir));
                float remainingSpace = 100;
                IEnumerable<Component> alreadyUpdateComps = way.Intersect(updatedComps);
                IEnumerable<Component> alreadyUpdatedFixedComps = alreadyUpdateComps.Where(c => c.GetLengthTypeForDirection(dir) == ComponentLengthType.Fixed);
                float alreadyFixedValue = alreadyUpdatedFixedComps.Sum(c => c.GetLengthValueForDirection(dir));
                remainingSpace -= alreadyFixedValue;
                compsValuesSum -= alreadyFixedValue;
                foreach (Component component in fixedComps)
                {
                    if (!updatedComps.Contains(component))
                    {
                        float factor = 0;
                        // With nothing to scale by, each remaining fixed length becomes zero.
                        if (compsValuesSum > 0)
                        {
                            factor = component.GetLengthValueForDirection(dir) / compsValuesSum;
                        }
                        float newVal = factor * remainingSpace;
                        component.SetLengthValueForDirection(dir, newVal);
                        updatedComps.Add(component);
                    }
                }
            }
        }

        void UpdateSizes(Component alreadyUpdatedComp, AttachmentDirection dir)
        {
            // Ways with more fixed components go first, settling values before ways that share
            // those components.
            var ways = GetAllWays(dir).OrderByDescending(
                w => w.Count(c => c.GetLengthTypeForDirection(dir) == ComponentLengthType.Fixed)).ToList();

            List<Component> updatedComps = new List<Component>();
            // The component just set keeps its value: its ways are processed first with it pinned,
            // then the rest.
            if (alreadyUpdatedComp != null && alreadyUpdatedComp.GetLengthTypeForDirection(dir) == ComponentLengthType.Fixed)
            {
                updatedComps.Add(alreadyUpdatedComp);
                UpdateSize(ways.Where(w => w.Contains(alreadyUpdatedComp)), updatedComps, dir);
                ways = ways.Where(w => !w.Contains(alreadyUpdatedComp)).ToList();
            }
            UpdateSize(ways, updatedComps, dir);
        }

        public void SetLengthTypeAndValue(Component comp, AttachmentDirection dir, ComponentLengthType type, float value)
        {
            comp.SetLengthTypeForDirection(dir, type);
            comp.SetLengthValueForDirection(dir, value);
            UpdateSizes(comp, dir);
        }

        /// <summary>
        /// Attachments hold names, so every link naming the old name is rewritten. An empty old
        /// name is skipped, since border components hold empty links that would otherwise all be
        /// renamed.
        /// </summary>
        public void ChangeCompName(Component comp, string name)
        {
            if(!string.IsNullOrEmpty(comp.Name))
            {
                foreach (Component c in Layout.Components)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        AttachmentDirection dir = (AttachmentDirection)i;
                        if (c.GetAttachment(dir) == comp.Name)
                        {
                            c.SetAttachment(dir, name);
                        }
                    }
                }
            }
            comp.Name = name;

        }

        /// <summary>
        /// Links are reset while comp is still in the layout, then it is removed.
        /// </summary>
        public void RemoveComp(Component comp)
        {
            ResetAttachments(comp);
            Layout.Components.Remove(comp);
        }
    }
}
