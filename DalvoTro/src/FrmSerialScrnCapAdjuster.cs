/*
 * Lets the user review a series of captured screen blocks, choose which ones are key frames, and
 * confirm the choice for export. On load, every block goes into the checkbox list, and each
 * checked block is shown again in the key-frame list. Selecting an item in either list selects the
 * matching item in the other and shows its bitmap in the preview box. The shared flags bInitialize
 * and bSyncing stop the selection handlers from running during loading and from echoing each
 * other's changes. The export button closes the dialog with OK once the key-frame count passes its
 * checks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Size = System.Drawing.Size;

namespace DalvoTro
{
    public partial class FrmSerialScrnCapAdjuster : Form
    {

        public FrmSerialScrnCapAdjuster(SerialScreenCapture serialCapture)
        {
            InitializeComponent();
            m_serialCapture = serialCapture;
            
            Rectangle resolution = Screen.PrimaryScreen.Bounds;
            int photo_width; //設定顯示的照片長寬
            int photo_height;

            photo_width = 180;
            // Keeps the primary screen's aspect ratio at a width of 180; for a 1920x1080 screen,
            // 1920/180 = 10.667 and 1080/10.667 = 101.25, which truncates to 101.
            photo_height = (int)(resolution.Height / (Screen.PrimaryScreen.Bounds.Width / 180f));

            this.thumbnailsList.ImageSize = new Size(photo_width,photo_height);
            this.blocksListView.Columns[0].Width = this.blocksListView.Size.Width - 5;
            this.WindowState = FormWindowState.Maximized;
        }

        // 匯至Point
        private void ExportBtn_Click(object sender, EventArgs e)
        {

            // Export is refused when no block is marked as a key frame; the dialog stays open.
            if (m_serialCapture.KeyBlocks.Count < 1)
            {
                MessageBox.Show(Lang.GetResource("Global", "msgSelectAtLeastOne"), Lang.GetResource("Global", "msgUnableToExport"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // More than maxKeyFrames (50) is allowed, but only after the user answers Yes to the
            // warning.
            if (m_serialCapture.KeyBlocks.Count > maxKeyFrames)
            {
                // 提示是否確定匯出
                string msg = Lang.GetResource("Global", "msgSelectTooManyKeyFrame");
                msg = msg.Replace("%s", maxKeyFrames.ToString());
                if (MessageBox.Show(msg, Lang.GetResource("Global", "msgKeyFrameTooMany"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }
            }
            // The caller reads DialogResult.OK as confirmation of the current key-frame choice.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void FrmSerialScrnCapAdjuster_Load(object sender, EventArgs e)
        {
            // With nothing captured there is nothing to adjust, so the dialog cancels itself
            // straight away.
            if (m_serialCapture.BlocksList.Count == 0)
            {
                MessageBox.Show(Lang.GetResource("Global", "msgYouDonotCaptureImage"), Lang.GetResource("Global", "msgSerialCaptureCancel"));
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }

            ListViewItem listItem;

            int keyFrameCount = 0;
            // Each list item's Tag holds its block, and the item's Index equals the block's
            // position in BlocksList; later handlers rely on that index.
            foreach (CapturedBlock block in m_serialCapture.BlocksList)
            {
                listItem = new ListViewItem();
                listItem.Tag = block;
                this.blocksListView.Items.Add(listItem);
                if (block.IsKeyFrame)
                    keyFrameCount++;
            }
            // Marks the first block as a key frame, so that at least one key frame exists and
            // export is possible.
            if (keyFrameCount == 0)
            {
                // 將第一張設成key frame
                ((CapturedBlock)this.blocksListView.Items[0].Tag).SetAsKeyFrame(true);
            }

            // 初始化thumbnail
            thumbnailsList.Images.Clear();
            foreach (CapturedBlock block in m_serialCapture.KeyBlocks)
            {
                int idx = m_serialCapture.GetIndex(block);
                // Thumbnails are keyed by the block index as a string; the bitmap is disposed once
                // it has been added.
                using (Bitmap img = m_serialCapture.GetBitmap(idx))
                {
                    thumbnailsList.Images.Add(idx.ToString(), img);
                }
            }

            UpdateForm();

            // Subscribed only after UpdateForm, so the Checked = true assignments made during the
            // first fill do not run the check handler.
            blocksListView.ItemChecked += new ItemCheckedEventHandler(blocksListView_ItemChecked);

            // Until this point, the selection handlers ignore the selections that
            // UpdateKeyFramesListView makes during loading.
            bInitialize = false;
        }

        private void keyFrameListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bInitialize || bSyncing)
                return;
            if (keyFrameListView.SelectedIndices.Count == 0) // 沒有選任何東西
            {
                // UpdateShowBox ignores null, so the last preview stays on screen.
                UpdateShowBox(null);
                return;
            }

            // Prevents blocksListView_ItemSelectionChanged from mirroring this selection back.
            bSyncing = true;
            // Maps the key-frame position to its block, then to that block's index in the full
            // list.
            CapturedBlock block = m_serialCapture.KeyBlocks[keyFrameListView.SelectedIndices[0]];
            int i = m_serialCapture.GetIndex(block);
            foreach (ListViewItem bListItem in this.blocksListView.Items)
            {
                bListItem.Selected = false;
            }
            
            blocksListView.Items[i].Selected = true;
            UpdateShowBox(m_serialCapture.GetBitmap(i));
            bSyncing = false;
        }

        // 取消這張圖片做為key frame
        // 加這張圖片作為key frame
        void blocksListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            CapturedBlock block = e.Item.Tag as CapturedBlock;
            int idx = e.Item.Index;
            // Checking marks the block as a key frame and unchecking clears it; the thumbnail and
            // cache entries below follow that state.
            block.SetAsKeyFrame(e.Item.Checked);
            if (block.IsKeyFrame)
            {
                if (!thumbnailsList.Images.ContainsKey(idx.ToString()))
                    using (Bitmap img = m_serialCapture.GetBitmap(idx))
                    {
                        thumbnailsList.Images.Add(idx.ToString(), img);
                    }

                if (!m_serialCapture.ImageCaches.ContainsKey(idx))
                {
                    Bitmap img = m_serialCapture.GetBitmap(idx);
                    // When the cache does not accept the bitmap, the bitmap is disposed here.
                    if (!m_serialCapture.AddToCaches(idx, img))
                        img.Dispose();
                }
            }
            else
            {
                // Only the cache entry is removed; the thumbnail keyed by idx stays in
                // thumbnailsList.
                m_serialCapture.RemoveFromCaches(idx);
            }
            // Rebuilds both lists, so labels and key-frame numbering reflect the new set.
            UpdateForm();
        }

        private void blocksListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (bInitialize || bSyncing)
                return;

            if (e.Item != null)
            {
                bSyncing = true;
                CapturedBlock block = e.Item.Tag as CapturedBlock;
                foreach (ListViewItem keyListItem in keyFrameListView.Items)
                {
                    keyListItem.Selected = false;
                }
                // Looks for the selected block among the key blocks; keyIdx is -1 when the block
                // is not a key frame, and then nothing is selected in the key-frame list.
                int keyIdx = m_serialCapture.KeyBlocks.FindIndex(
                    delegate(CapturedBlock key)
                    {
                        return key.Equals(block);
                    });
                if (keyIdx >= 0)
                    keyFrameListView.Items[keyIdx].Selected = true;
                
                // The preview follows the block list even when the block is not a key frame.
                UpdateShowBox(m_serialCapture.GetBitmap(e.Item.Index));
                bSyncing = false;
            }
        }

        // 隱藏columheader 1的直軸拖曳功能
        private void blocksListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Keeps column 0 at its current width by cancelling the drag.
            if (e.ColumnIndex == 0)
            {
                e.Cancel = true;
                e.NewWidth = this.blocksListView.Columns[e.ColumnIndex].Width;
            }
        }

        private void UpdateForm()
        {
            UpdateBlocksListView();
            UpdateKeyFramesListView();
        }

        private void UpdateBlocksListView()
        {
            // Numbers key frames in block order; if blocks 0 and 2 are key frames, they read "畫面
            // 1，關鍵畫面 1" and "畫面 3，關鍵畫面 2".
            int keyFrameNum = 1;
            foreach (ListViewItem bListItem in this.blocksListView.Items)
            {
                bListItem.Text = "畫面 " + (bListItem.Index + 1);
                if (((CapturedBlock)bListItem.Tag).IsKeyFrame)
                {
                    bListItem.Text += "，關鍵畫面 " + keyFrameNum++;
                    // Items are only ever checked here, never unchecked.
                    bListItem.Checked = true;
                }
            }
        }

        private void UpdateKeyFramesListView()
        {
            // Each old item's Tag holds a bitmap that the list owns, so the bitmaps are disposed
            // before Clear drops the items.
            foreach (ListViewItem oldItem in keyFrameListView.Items)
            {
                Image oldImg = oldItem.Tag as Image;
                if (oldImg != null)
                    oldImg.Dispose();
            }
            keyFrameListView.Clear();
            int keyFrameIdx = 0;
            // Rebuilds one item per key frame in BlocksList order, and each item's Tag gets its
            // own bitmap.
            foreach (CapturedBlock block in m_serialCapture.BlocksList)
            {
                if (block.IsKeyFrame)
                {
                    ListViewItem keyListItem = new ListViewItem("關鍵畫面 " + (keyFrameIdx + 1));
                    keyFrameIdx++;
                    keyListItem.Tag = m_serialCapture.GetBitmap(m_serialCapture.GetIndex(block));
                    keyFrameListView.Items.Add(keyListItem);
                }
            }

            // 如果沒有選到東西
            if (keyFrameListView.SelectedIndices.Count < 1 && keyFrameListView.Items.Count > 0)
            {
                // 選取第一張
                keyFrameListView.SelectedIndices.Add(0);
            }
        }

        /// <summary>
        /// The box takes ownership of img and disposes the previous image before showing the new
        /// one.
        /// </summary>
        private void UpdateShowBox(Image img)
        {
            if (img == null)
                return;
            if (showBox.Image != null)
                showBox.Image.Dispose();
            showBox.Image = img;
            // Small images are shown at their real size in the centre, and larger ones are zoomed
            // to fit; a 640x480 image in a 719x733 box is centred.
            if (img.Size.Width <= showBox.Size.Width && img.Size.Height <= showBox.Size.Height)
                showBox.SizeMode = PictureBoxSizeMode.CenterImage;
            else
                showBox.SizeMode = PictureBoxSizeMode.Zoom;
        }
    }
}
