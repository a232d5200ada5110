/*
 * Covers BaseUID and BaseUIDTree. New UIDs differ from each other, and their Base64 text parses
 * back to the same Int64. Saving, updating and loading through XML keep the concrete UID type.
 * Factory methods build UIDs from type names or hash codes. The tree test adds reference-frame
 * nodes out of order, then finds, sorts, cloaks, deep-copies, merges a sub-tree and removes nodes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Ixmebex.UID;
using Xunit;

namespace Ixmebex.Tests
{
    public class UIDTests
    {
        [Fact]
        public void UIDsAreNewAndSurviveXmlThroughTheFactories()
        {
            var a = new TransceiverDeviceUID();
            var b = new TransceiverDeviceUID();
            Assert.NotEqual(a, b);
            Assert.True(a != b);

            long back;
            Assert.True(BaseUID.TryParse_Base64StringToInt64(a.ValueAsBase64String(), out back));
            Assert.Equal(a.Value, back);

            var doc = new XmlDocument();
            XmlElement parent = doc.CreateElement("UIDs");
            doc.AppendChild(parent);
            BaseUID.SaveUIDToXML(ref doc, ref parent, "Device", a);
            // A null UID can be saved, and it loads back as null, the same result as a name that
            // was never written.
            BaseUID.SaveUIDToXML(ref doc, ref parent, "Nothing", null);
            // UpdateUIDToXML overwrites the existing Device entry, so the load below returns b and
            // not a.
            BaseUID.UpdateUIDToXML(ref doc, ref parent, "Device", b);

            BaseUID loaded = BaseUID.LoadUIDFromXML(parent, "Device");
            Assert.IsType<TransceiverDeviceUID>(loaded);
            Assert.Equal(b, loaded);
            Assert.Null(BaseUID.LoadUIDFromXML(parent, "Nothing"));
            Assert.Null(BaseUID.LoadUIDFromXML(parent, "Missing"));
            // The full type name is used, with the value given as a numeric string. An unknown
            // type name throws ApplicationException.
            Assert.IsType<ShipReferenceFrameUID>(BaseUID.GenerateUIDFromNameValuePair(typeof(ShipReferenceFrameUID).ToString(), "1234567"));
            Assert.Throws<ApplicationException>(() => BaseUID.GenerateUIDFromNameValuePair("No.Such.Type", 5));

            // GetStaticHashCode identifies the UID type, so a code taken from a throwaway instance
            // plus a value rebuilds that type holding that value.
            var rov = BaseUID.GenerateUIDFromHashCode(new ROVReferenceFrameUID().GetStaticHashCode(), 42);
            Assert.IsType<ROVReferenceFrameUID>(rov);
            Assert.Equal(42, rov.Value);
            Assert.IsType<TODDeviceUID>(BaseUID.GenerateUIDFromHashCode(new TODDeviceUID().GetStaticHashCode(), 42));
            Assert.IsType<PANDeviceUID>(BaseUID.GenerateUIDFromHashCode(new PANDeviceUID().GetStaticHashCode(), 42));
        }

        [Fact]
        public void FriendlyNamesAndDerivedTypes()
        {
            Assert.Equal(ShipReferenceFrameUID.Name, BaseUID.GenerateUserFriendlyReferenceFrameName(typeof(ShipReferenceFrameUID)));
            Assert.Equal(BeaconDeviceUID.Name, BaseUID.GenerateUserFriendlyReferenceFrameName(typeof(BeaconDeviceUID)));
            // A type outside the UID family makes the friendly-name call throw a plain Exception
            // but makes GenerateReferenceFrameUID return null.
            Assert.Throws<Exception>(() => BaseUID.GenerateUserFriendlyReferenceFrameName(typeof(string)));
            Assert.IsType<DiverReferenceFrameUID>(BaseUID.GenerateReferenceFrameUID(typeof(DiverReferenceFrameUID)));
            Assert.Null(BaseUID.GenerateReferenceFrameUID(typeof(string)));

            // GetDerivedTypes covers device and reference-frame UIDs as well as data and
            // observation UIDs.
            List<Type> types = BaseUID.GetDerivedTypes();
            Assert.Contains(typeof(TransceiverDeviceUID), types);
            Assert.Contains(typeof(ShipReferenceFrameUID), types);
            Assert.Contains(typeof(DataObjectUID), types);
            Assert.Contains(typeof(GPSLatLongObsUID), types);
        }

        [Fact]
        public void TreeBuildsFindsMergesSortsCloaksAndCopies()
        {
            var tree = new BaseUIDTree();
            var rootUid = new WorldReferenceFrameUID();
            var shipUid = new ShipReferenceFrameUID();
            var rovUid = new ROVReferenceFrameUID();
            var beaconUid = new BeaconDeviceUID();

            // A child added before its parent waits as an orphan until the parent arrives.
            tree.AddNode(typeof(ReferenceFrameUIDNode), beaconUid, rovUid, "Beacon");
            tree.AddNode(typeof(RootUIDNode), rootUid, null, "World");
            tree.AddNode(typeof(ReferenceFrameUIDNode), shipUid, rootUid, "Ship");
            // Ship attaches at once, which leaves Beacon as the only orphan.
            Assert.Single(tree.Orphans);
            tree.AddNode(typeof(ReferenceFrameUIDNode), rovUid, rootUid, "ROV");
            Assert.Empty(tree.Orphans);
            // Adding a UID that is already in the tree throws a plain Exception.
            Assert.Throws<Exception>(() => tree.AddNode(typeof(ReferenceFrameUIDNode), shipUid, rootUid, "Again"));

            Assert.Equal("Beacon", tree.FindNodeByTreeUID(beaconUid).Name);
            Assert.Equal(rovUid, tree.FindNodesByName("Beacon")[0].ParentTreeNodeUID);
            Assert.IsType<RootUIDNode>(tree.FindNodesByType(typeof(RootUIDNode))[0]);
            Assert.Single(tree.FindNodesByTreeUIDType(typeof(BeaconDeviceUID)));

            // Sort puts ROV before Ship, the reverse of the order in which they were added.
            tree.Sort();
            Assert.Equal(new[] { "ROV", "Ship" }, tree.Root.ChildUIDNodes.ConvertAll(n => n.Name));

            // Cloaking ROV with the last argument true also cloaks its child Beacon, while sibling
            // Ship stays uncloaked.
            tree.SetCloakState(tree.FindNodeByTreeUID(rovUid), true, true);
            Assert.True(tree.FindNodeByTreeUID(beaconUid).Cloaked);
            Assert.False(tree.FindNodeByTreeUID(shipUid).Cloaked);

            BaseUIDTree copy = null;
            // DeepCopy fills a null reference with a new tree whose nodes are new objects that
            // CompletelyEquals finds equal to the originals.
            tree.DeepCopy(ref copy);
            Assert.IsType<RootUIDNode>(copy.Root);
            Assert.NotSame(tree.FindNodeByTreeUID(beaconUid), copy.FindNodeByTreeUID(beaconUid));
            Assert.True(copy.FindNodeByTreeUID(beaconUid).CompletelyEquals(tree.FindNodeByTreeUID(beaconUid)));

            // A sub-tree replaces the nodes it names in place and adds the new ones under the root.
            tree.FindNodeByTreeUID(shipUid).Expanded = true;
            var sub = new BaseUIDTree();
            sub.AddNode(typeof(RootUIDNode), rootUid, null, "World");
            sub.AddNode(typeof(ReferenceFrameUIDNode), shipUid, rootUid, "Ship v2");
            var diverUid = new DiverReferenceFrameUID();
            sub.AddNode(typeof(ReferenceFrameUIDNode), diverUid, rootUid, "Diver");
            tree.MergeSubTree(sub);

            // Ship keeps its place under the new name and Diver goes last. ROV, which the sub-tree
            // does not name, stays.
            Assert.Equal(new[] { "ROV", "Ship v2", "Diver" }, tree.Root.ChildUIDNodes.ConvertAll(n => n.Name));
            Assert.True(tree.FindNodeByTreeUID(shipUid).Expanded);
            Assert.Equal("Beacon", tree.FindNodeByTreeUID(beaconUid).Name);
            // Removing ROV also takes its child Beacon out of the tree.
            Assert.True(tree.RemoveNode(rovUid));
            Assert.Null(tree.FindNodeByTreeUID(beaconUid));
        }
    }
}
