/*
 * Builds a one-bone skeleton from setup values and applies rotate and scale timelines, each keyed
 * at times 1 and 2. Each timeline is applied before the first key, between the keys and after the
 * last. Apply's final argument mixes the keyed pose with the setup pose. SetToSetupPose resets the
 * bone before each mix check.
 */
using Spine;
using Xunit;

/// <summary>The rotate and scale timelines applied to a bone before, between and after their keys.</summary>
public class SpineTimelineTests
{
    static Skeleton OneBone(out Bone bone, float rotation, float scale)
    {
        Skeleton skeleton = new Skeleton();
        // Setup rotation and scale live on the BoneData; SetToSetupPose copies them back onto the
        // bone.
        bone = new Bone(new BoneData("b") { Rotation = rotation, ScaleX = scale, ScaleY = scale });
        skeleton.Bones.Add(bone);
        return skeleton;
    }

    [Fact]
    public void RotationTurnsTheShortWayAndHoldsAfterTheLastKey()
    {
        Skeleton skeleton = OneBone(out Bone bone, 10, 1);
        RotateTimeline timeline = new RotateTimeline(2);
        timeline.SetFrame(0, 1, 170);
        timeline.SetFrame(1, 2, -170);

        // Before the first key, time 0.5 leaves the setup rotation of 10.
        timeline.Apply(skeleton, 0, 0.5f, null, 1);
        Assert.Equal(10, bone.Rotation);
        timeline.Apply(skeleton, 0, 1.25f, null, 1);
        Assert.Equal(185, bone.Rotation, 3);   // 170 -> -170 goes on through 180
        timeline.Apply(skeleton, 0, 1.5f, null, 1);
        // Halfway through, 170 has moved 20 of the 40 degrees to -170 (that is 190), giving 180 +
        // setup 10 = 190.
        Assert.Equal(190, bone.Rotation, 3);
        timeline.Apply(skeleton, 0, 9, null, 1);
        // The target 10 + -170 = -160 equals 200, and from 190 the short way is +10.
        Assert.Equal(200, bone.Rotation, 3);   // setup 10 + last key -170, reached the short way

        bone.SetToSetupPose();
        timeline.Apply(skeleton, 0, 1.5f, null, 0.5f);
        // With alpha 0.5 from setup 10 toward 190: 10 + 0.5 × 180 = 100.
        Assert.Equal(100, bone.Rotation, 3);
    }

    [Fact]
    public void ScaleMultipliesTheSetupScaleAndHoldsAfterTheLastKey()
    {
        Skeleton skeleton = OneBone(out Bone bone, 0, 2);
        ScaleTimeline timeline = new ScaleTimeline(2);
        timeline.SetFrame(0, 1, 1, 1);
        timeline.SetFrame(1, 2, 2, 3);

        // Before the first key the bone keeps its setup scale of 2.
        timeline.Apply(skeleton, 0, 0.5f, null, 1);
        Assert.Equal((2f, 2f), (bone.ScaleX, bone.ScaleY));
        timeline.Apply(skeleton, 0, 1.5f, null, 1);
        // Halfway the keys give (1.5, 2), multiplied by the setup scale 2: (3, 4). After the last
        // key, (2, 3) × 2 gives (4, 6).
        Assert.Equal((3f, 4f), (bone.ScaleX, bone.ScaleY));
        timeline.Apply(skeleton, 0, 9, null, 1);
        Assert.Equal((4f, 6f), (bone.ScaleX, bone.ScaleY));

        bone.SetToSetupPose();
        timeline.Apply(skeleton, 0, 9, null, 0.5f);
        // With alpha 0.5 from setup 2 toward (4, 6): 2 + 0.5 × 2 = 3 and 2 + 0.5 × 4 = 4.
        Assert.Equal((3f, 4f), (bone.ScaleX, bone.ScaleY));
    }
}
