/*
 * Keeps folders as a tree linked through parent, first-child and sibling pointers, with a flat
 * list m_Nodes holding every attached node and the root first. Add accepts a node only under a
 * parent whose ID matches its parent ID, and only if its own ID is not already present.
 * TrimLeafNodes prunes empty non-uploadable folders, GetNextNode walks the links in pre-order, and
 * Clear resets the tree to a lone root.
 */
using System.Collections.Generic;

namespace DalvoTro
{
    /// <summary>
    /// Add accepts a node only when m_nPID equals its parent's m_nID; m_bUploadable nodes can
    /// become the selection and survive trimming.
    /// </summary>
    public class CFolderNode
    {
        public int m_nPID;
        public int m_nID;
        public string m_strName;
        public bool m_bUploadable;

        public CFolderNode m_Parent;
        /// <summary>
        /// Children form a doubly linked sibling chain that starts at the parent's m_FirstChild.
        /// </summary>
        public CFolderNode m_FirstChild, m_PrevSibling, m_NextSibling;

        public CFolderNode()
        {
        }      
    }

    public class CFolderTree
    {        
        public CFolderNode m_RootNode;
        /// <summary>
        /// The first uploadable node accepted by Add; it is kept until Clear.
        /// </summary>
        public CFolderNode m_SelLeafNode;
        /// <summary>
        /// Index 0 is the root, which TrimLeafNodes skips.
        /// </summary>
        public List<CFolderNode> m_Nodes;

        public CFolderTree()
        {
            m_Nodes = new List<CFolderNode>();

            m_RootNode = new CFolderNode();
            // The root's parent ID is -1 and its ID stays 0, so FindNode(0) finds the root and Add
            // rejects other nodes with ID 0.
            m_RootNode.m_nPID = -1;

            m_Nodes.Add(m_RootNode);
        }

        public void Clear()
        {
            // Links are nulled first so that nodes still held elsewhere no longer point into the
            // old tree.
            while(m_Nodes.Count > 0)
            {
                CFolderNode node = m_Nodes[0];

                node.m_FirstChild = null;
                node.m_PrevSibling = null;
                node.m_NextSibling = null;
                node.m_Parent = null;

                m_Nodes.Remove(node);
            }

            m_RootNode = null;
            m_SelLeafNode = null;

            m_RootNode = new CFolderNode();
            m_RootNode.m_nPID = -1;     
            
            m_Nodes.Add(m_RootNode);
        }

        public bool Add(CFolderNode node, CFolderNode pNode)
        {
            if (node == null)
                return false;

            // For example, a node with m_nPID 5 fits only under a parent whose m_nID is 5; pNode
            // must not be null.
            if (node.m_nPID != pNode.m_nID)
                return false;


            if (FindNode(node.m_nID) != null)
                return false;

            // Appending after the last child keeps children in insertion order; a parent without
            // children gets the node as its first child.
            node.m_PrevSibling = GetLastChild(pNode);

            if (node.m_PrevSibling != null)
                node.m_PrevSibling.m_NextSibling = node;
            else
                pNode.m_FirstChild = node;

            node.m_Parent = pNode;

            if (node.m_bUploadable &&
                m_SelLeafNode == null)
                m_SelLeafNode = node;

            m_Nodes.Add(node);

            return true;
        }

        
        public void TrimLeafNodes()
        {            
            // Walking backwards, removing entry i leaves entries 1 to i-1 in place, and a parent
            // stored before its children can still go in the same pass once they are removed.
            for (int i = m_Nodes.Count - 1; i >= 1; i--)
            {
                CFolderNode node = m_Nodes[i];

                if (node.m_bUploadable == false &&
                    node.m_FirstChild == null)
                {
                    if (node.m_PrevSibling != null)
                        node.m_PrevSibling.m_NextSibling = node.m_NextSibling;

                    if (node.m_NextSibling != null)
                        node.m_NextSibling.m_PrevSibling = node.m_PrevSibling;

                    // Removing the head of the chain moves the parent's pointer to the next
                    // sibling, or to null for an only child.
                    if (node == node.m_Parent.m_FirstChild)
                        node.m_Parent.m_FirstChild = node.m_NextSibling;

                    m_Nodes.Remove(node);
                }                
            }
        }

        private CFolderNode GetLastChild(CFolderNode pNode)
        {
            if (pNode.m_FirstChild == null)
                return null;

            CFolderNode node = pNode.m_FirstChild;
            while(node.m_NextSibling != null)
            {
                node = node.m_NextSibling;
            }

            return node;
        }

        /// <summary>
        /// Returns the pre-order successor across the whole tree, or null after the last node; with
        /// root→A(A1,A2),B, starting from A2 it climbs to A and returns B, while starting from B it
        /// climbs past the root and returns null.
        /// </summary>
        public CFolderNode GetNextNode(CFolderNode refNode)
        {
            CFolderNode node = refNode;
            EDirection direction = EDirection.ToChild;

            while (node != null)
            {
                switch (direction)
                {
                    case EDirection.ToChild:
                    case EDirection.ToSibling:

                        if (node.m_FirstChild == null)
                        {
                            if (node.m_NextSibling == null)
                            {
                                node = node.m_Parent;
                                direction = EDirection.ToParent;                                
                            }
                            else
                            {
                                node = node.m_NextSibling;                                
                                return node;
                            }
                        }
                        else
                        {
                            node = node.m_FirstChild;                            
                            return node;
                        }
                                                
                        break;
                    // While climbing, the children are already visited, so only a sibling or a
                    // further ancestor is checked.
                    case EDirection.ToParent:

                        if (node.m_NextSibling == null)
                        {
                            node = node.m_Parent;
                            direction = EDirection.ToParent;                                
                        }
                        else
                        {
                            node = node.m_NextSibling;
                            return node;
                        }

                        break;
                }

            }

            return node;
        }

        public CFolderNode FindNode(int nDstID)
        {
            foreach (CFolderNode node in m_Nodes)
            {
                if (node.m_nID == nDstID)
                    return node;

            }

            return null;
        }

    }
}
