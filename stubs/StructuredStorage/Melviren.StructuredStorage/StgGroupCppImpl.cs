// Stand-in of the host's structured storage interop (see README), written from its callers: groups, datasets
// and attributes held in memory. A new StgGroupCppImpl is the root of an empty storage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Melviren.StructuredStorage
{
    public partial class StgGroupCppImpl : IStgGroupCpp
    {
        private readonly Dictionary<string, StgGroupCppImpl> groups = new Dictionary<string, StgGroupCppImpl>();
        private readonly List<KeyValuePair<string, StgNode>> datasets = new List<KeyValuePair<string, StgNode>>();
        private readonly StgNode attributes = new StgNode(null, 0);

        public IStgGroupCpp CreateSubgroup(string name)
        {
            StgGroupCppImpl group;
            if (!groups.TryGetValue(name, out group))
                groups[name] = group = new StgGroupCppImpl();
            return group;
        }

        public IStgGroupCpp GetGroup(string name)
        {
            StgGroupCppImpl group;
            if (!groups.TryGetValue(name, out group))
                throw new KeyNotFoundException("No group " + name);
            return group;
        }

        public IStgDatasetCpp CreateDataset(string name, IStgDatatypeCpp type, int rank, IntPtr dims, bool compress)
        {
            StgNode node = new StgNode((StgDatatypeCppImpl)type, StgNode.Count(rank, dims));
            datasets.RemoveAll(p => p.Key == name);
            datasets.Add(new KeyValuePair<string, StgNode>(name, node));
            return new StgHandle(node);
        }

        public IStgDatasetListCpp GetDatasetList()
        {
            return new StgDatasetList(datasets.Select(p => p.Value).ToList());
        }

        public IStgAttrCpp AddAttribute(string name, IStgDatatypeCpp type, int rank, IntPtr dims)
        {
            return new StgHandle(attributes).AddAttribute(name, type, rank, dims);
        }

        public IStgAttrCpp GetAttribute(string name)
        {
            return new StgHandle(attributes).GetAttribute(name);
        }

        public void Close()
        {
        }

        private class StgDatasetList : IStgDatasetListCpp
        {
            private readonly List<StgNode> items;

            public StgDatasetList(List<StgNode> items)
            {
                this.items = items;
            }

            public ulong Length
            {
                get { return (ulong)items.Count; }
            }

            public IStgDatasetCpp GetItem(uint index)
            {
                return new StgHandle(items[(int)index]);
            }
        }

        /// <summary>Stored values of one dataset or attribute, with its own attributes and a file address.</summary>
        internal class StgNode
        {
            private static ulong nextAddress = 0x800;

            public readonly StgDatatypeCppImpl Type;
            public readonly ulong Declared;
            public readonly ulong Address;
            public byte[] Data;
            public string[] Text;
            public readonly Dictionary<string, StgNode> Attributes = new Dictionary<string, StgNode>();

            public StgNode(StgDatatypeCppImpl type, ulong declared)
            {
                Type = type;
                Declared = declared;
                Address = nextAddress++;
            }

            public static ulong Count(int rank, IntPtr dims)
            {
                ulong count = 1;
                for (int i = 0; i < rank; i++)
                    count *= (ulong)Marshal.ReadInt64(dims, i * 8);
                return count;
            }

            /// <summary>Elements written so far: none before the first Write.</summary>
            public ulong Written
            {
                get { return Text != null ? (ulong)Text.Length : Data == null ? 0 : (ulong)(Data.Length / Type.ElementSize); }
            }
        }

        /// <summary>An open dataset or attribute.</summary>
        private class StgHandle : IStgDatasetCpp
        {
            private readonly StgNode node;
            private IntPtr dims;

            public StgHandle(StgNode node)
            {
                this.node = node;
            }

            public void Write(IntPtr data)
            {
                int count = (int)node.Declared;
                if (node.Type.TypeClass == _ANSSTGDT.kDTString)
                {
                    node.Text = new string[count];
                    for (int i = 0; i < count; i++)
                        node.Text[i] = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(data, i * IntPtr.Size));
                    return;
                }
                node.Data = new byte[count * node.Type.ElementSize];
                Marshal.Copy(data, node.Data, 0, node.Data.Length);
            }

            /// <summary>Copies the values out; a string comes out as a pointer to a copy of its ANSI text, which the caller keeps.</summary>
            public void Read(IntPtr data)
            {
                if (node.Text != null)
                {
                    for (int i = 0; i < node.Text.Length; i++)
                        Marshal.WriteIntPtr(data, i * IntPtr.Size, Marshal.StringToCoTaskMemAnsi(node.Text[i]));
                    return;
                }
                if (node.Data != null)
                    Marshal.Copy(node.Data, 0, data, node.Data.Length);
            }

            public IntPtr GetDimensions()
            {
                if (dims == IntPtr.Zero)
                    dims = Marshal.AllocHGlobal(8);
                Marshal.WriteInt64(dims, (long)node.Written);
                return dims;
            }

            public ulong GetAddress()
            {
                return node.Address;
            }

            public IStgAttrCpp AddAttribute(string name, IStgDatatypeCpp type, int rank, IntPtr dims)
            {
                StgNode attribute = new StgNode((StgDatatypeCppImpl)type, StgNode.Count(rank, dims));
                node.Attributes[name] = attribute;
                return new StgHandle(attribute);
            }

            public IStgAttrCpp GetAttribute(string name)
            {
                StgNode attribute;
                if (!node.Attributes.TryGetValue(name, out attribute))
                    throw new KeyNotFoundException("No attribute " + name);
                return new StgHandle(attribute);
            }

            public void Close()
            {
                if (dims != IntPtr.Zero)
                    Marshal.FreeHGlobal(dims);
                dims = IntPtr.Zero;
            }
        }
    }
}
