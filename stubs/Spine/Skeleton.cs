// Stand-in for the Spine runtime: Skeleton (bones, skin) and Bone with its world transform.
using System;
using System.Collections.Generic;

namespace Spine {
	public class Skeleton {
		public SkeletonData Data;
		public List<Bone> Bones = new List<Bone>();
		public Skin Skin;
		public float Time;
		public bool FlipX, FlipY;

		public Skeleton(SkeletonData data) {
			Data = data;
			foreach (BoneData bd in data.Bones)
				Bones.Add(new Bone(bd, bd.Parent != null ? Bones[data.Bones.IndexOf(bd.Parent)] : null));
		}

		public Bone FindBone(string boneName) { return Bones.Find(b => b.Data.Name == boneName); }

		public void SetSkin(string skinName) {
			Skin skin = Data.FindSkin(skinName);
			if (skin == null) throw new ArgumentException("Skin not found: " + skinName);
			Skin = skin;
		}

		// Slots and their attachments are not modelled, so there is nothing to reset.
		public void SetSlotsToSetupPose() {
		}

		public void UpdateWorldTransform() {
			foreach (Bone b in Bones) b.UpdateWorldTransform(FlipX, FlipY);
		}

		public void Update(float delta) { Time += delta; }
	}

	public class Bone {
		public BoneData Data;
		public Bone Parent;
		public float X, Y, Rotation, ScaleX, ScaleY;
		public float M00, M01, M10, M11, WorldX, WorldY, WorldRotation, WorldScaleX, WorldScaleY;

		public Bone(BoneData data, Bone parent) {
			Data = data;
			Parent = parent;
			SetToSetupPose();
		}

		public void SetToSetupPose() {
			X = Data.X; Y = Data.Y; Rotation = Data.Rotation; ScaleX = Data.ScaleX; ScaleY = Data.ScaleY;
		}

		/// <summary>
		/// In this stub every child bone takes its parent's full rotation and scale. The Spine
		/// runtime's bone data can switch either kind of inheritance off.
		/// </summary>
		public void UpdateWorldTransform(bool flipX, bool flipY) {
			if (Parent != null) {
				WorldX = X * Parent.M00 + Y * Parent.M01 + Parent.WorldX;
				WorldY = X * Parent.M10 + Y * Parent.M11 + Parent.WorldY;
				WorldScaleX = Parent.WorldScaleX * ScaleX;
				WorldScaleY = Parent.WorldScaleY * ScaleY;
				WorldRotation = Parent.WorldRotation + Rotation;
			}
			else {
				WorldX = flipX ? -X : X;
				WorldY = flipY ? -Y : Y;
				WorldScaleX = ScaleX;
				WorldScaleY = ScaleY;
				WorldRotation = Rotation;
			}
			double radians = WorldRotation * Math.PI / 180.0;
			float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
			M00 = cos * WorldScaleX;
			M10 = sin * WorldScaleX;
			M01 = -sin * WorldScaleY;
			M11 = cos * WorldScaleY;
			if (flipX) { M00 = -M00; M01 = -M01; }
			if (flipY) { M10 = -M10; M11 = -M11; }
		}

		public override string ToString() { return Data.Name; }
	}
}
