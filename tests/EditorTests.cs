/*
 * Checks the two hit-box tools in the scene that Program builds for an editor run. Clicking
 * copynow or CopyHitBoxes must give Copy0 boxes on its own bones, named as the Original's, while
 * the Original's boxes stay on the Original. copyListnow must do the same for every Copy model and
 * leave Copy1 inactive. In both cases the clicked flag must end up false.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests : Play
{
    static readonly string[] Bones = { "Hips", "Head", "Hand L", "Hand R" };

    [Fact]
    public void EachToolPutsTheCopysHitBoxesOnItsOwnBonesFoundByNameAndLeavesTheOriginals()
    {
        // Each tool gets a new run from Program.Start, because Boot unloads every object, so the
        // second tool never sees the first tool's result.
        foreach (string tool in new[] { "copynow", "CopyHitBoxes" })
        {
            Program.Start(true);
            Steps(tool);
            GameObject copy = GameObject.Find("Copy0");
            HitBox[] boxes = copy.GetComponent<HitBoxesScript>().hitBoxes;
            Assert.Equal(Bones, boxes.Select(b => b.position.name));
            // Same root means each box's bone is one of Copy0's own children, not a bone borrowed
            // from the Original.
            Assert.All(boxes, b => Assert.Same(copy.transform, b.position.root));
            Assert.All(Original().hitBoxes, b => Assert.Equal("Original", b.position.root.name));
            Assert.False(Find<ChangerBone>().copynow);
        }
    }

    [Fact]
    public void CopyListGivesEveryModelHitBoxesOnItsOwnBonesAndLeavesTheOriginals()
    {
        Program.Start(true);
        Steps("copyListnow");
        GameObject[] copies = EngineHost.Objects.Where(o => o.name.StartsWith("Copy")).ToArray();
        foreach (GameObject copy in copies)
            Assert.All(copy.GetComponent<HitBoxesScript>().hitBoxes, b => Assert.Same(copy.transform, b.position.root));
        Assert.All(Original().hitBoxes, b => Assert.Equal("Original", b.position.root.name));
        Assert.Equal(new[] { false, true }, copies.Select(c => c.activeSelf));
        Assert.False(Find<ChangerBone>().copyListnow);
    }

    static HitBoxesScript Original()
    {
        return EngineHost.Objects.Single(o => o.name == "Original").GetComponent<HitBoxesScript>();
    }
}
