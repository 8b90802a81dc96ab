using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ElnoTra
{
    public class clsFolderList
    {
        //Used to store all folders in 'ListOfFolder' linked list
        public String foldername;
        public String folderpath;
        public int record;
        public String type;
        public clsFolderList Next;   //pointer to next item in the list
        public TreeNode TreeNode;
        public List<Mime> MBOXMessageList;
        public List<clsMessageHeader> MBOXMessageHeaderList;

        /// <summary>
        /// '<c>clsFolderList</c>' constructor
        /// </summary>
        public clsFolderList()
        {
        }
    }

    public class ListOfFolder
    {
        private int FolderCount;
        public clsFolderList Head;
        /// <summary>
        /// '<c>ListOfFolder</c>' constructor
        /// </summary>
        public ListOfFolder()
        {
            FolderCount = 0;
            Head = null;
        }

        /// <summary>
        /// '<c>Count</c>' get folder count from ListOfFolder list
        /// </summary>
        public int Count
        {
            get
            {
                return (FolderCount);
            }
        }

        /// <summary>
        /// '<c>Add</c>' add new folder item in ListOfFolder list
        /// </summary>
        public int Add(clsFolderList NewItem)
        {
            //Given a pointer to a list and a Item to be added as the parameters
            // adds a new node to the linked list with Item as the contents.

            clsFolderList TmpItem = new clsFolderList();
            // The node passed in is linked directly, not copied, so its Next is overwritten and it
            // must not already sit in another list.
            TmpItem = NewItem;  // Contents of new node.
            TmpItem.Next = Head;    // append new node to the front of the list.
            Head = TmpItem; // update the list to the new front.
            // Returns the count before the increment, so the first item added returns 0.
            return FolderCount++;   // and increment the number of nodes
        }

        /// <summary>
        /// '<c>Retrieve</c>' get item from ListOfFolder list
        /// </summary>
        public clsFolderList Retrieve(int Position)
        {
            clsFolderList Travel;
            Travel = Head;
            int K = 0;
            // Position 0 is the newest item. A position at or past Count returns null; a negative
            // position returns Head.
            while ((K < Position) && (Travel != null))
            {
                Travel = Travel.Next;
                K++;
            }
            return (Travel);
        }

        /// <summary>
        /// '<c>Delete</c>' remove the item following the first one from ListOfFolder list
        /// </summary>
        public bool Delete()
        {
            // delete the node that follows the node pointed to by pointer Head
            if (Head == null || Head.Next == null)
            {
                return false;
            }
            clsFolderList Temp = Head.Next;
            // Removes the second node, never Head itself; with a single node there is none, and
            // false is returned above.
            Head.Next = Temp.Next;   //link the list around the Temp item
            // FolderCount is lowered even though Head stays, so Count tracks removed followers
            // only.
            FolderCount--;
            return true;
        }
    }
}
