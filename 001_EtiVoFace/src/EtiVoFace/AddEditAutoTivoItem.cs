/*
 * Shows a dialog of text and combo fields for one AutoTivo item, and fills its encoder list from
 * the EtiVo service while the form is built. The constructor lays out the controls, opens a server
 * connection through CreateEtiVoServer, copies each encoder setting name into the encoder box,
 * then disposes the connection. Submit and Cancel set DialogResult to OK or Cancel, and the public
 * controls let whatever holds the form read the entered values.
 */
using EtiVo.Service.Api;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EtiVoFace {
    public class AddEditAutoTivoItem : Form {
        private Label EditAutoTivoTitleLabel;
        private Label EditAutoTivoEpisodeLabel;
        private Label EditAutoTivoAirDateLabel;
        private Label EditAutoTivoCompleteDateLabel;
        private Label EditAutoTivoActiveLabel;
        private Label EditAutoTivoEncoderLabel;
        public TextBox EditAutoTivoTitleText;
        public TextBox EditAutoTivoEpisodeText;
        public TextBox EditAutoTivoAirDateStart;
        public TextBox EditAutoTivoCompleteDateStart;
        private Button EditAutoTivoSubmitButton;
        private Button EditAutoTivoCancelButton;
        public TextBox EditAutoTivoCompleteDateEnd;
        public TextBox EditAutoTivoAirDateEnd;
        public ComboBox EditAutoTivoActiveBox;
        public ComboBox EditAutoTivoEncoderBox;
        private Label EditAutoTivoChannelLabel;
        public TextBox EditAutoTivoChannelText;
        private Container components = null;

        public AddEditAutoTivoItem () {
            // Must run before the encoder box is touched, because this call is what creates
            // EditAutoTivoEncoderBox; without it the Items.Add below would hit a null field.
            InitializeComponent();
            EtiVoServer    server;
            EncoderSettingListResult result;

            server = this.CreateEtiVoServer();
            result = server.GetEncoderSettingList();
            foreach (EncoderSettingItem item in result.List)
                EditAutoTivoEncoderBox.Items.Add(item.Name);
            // Preselects the first encoder name; with an empty list the box is left blank.
            if (EditAutoTivoEncoderBox.Items.Count > 0)
                EditAutoTivoEncoderBox.Text = (string)EditAutoTivoEncoderBox.Items[0];
            server.Dispose();

        }
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private EtiVo.Service.Api.EtiVoServer CreateEtiVoServer () {
            EtiVo.Service.Api.EtiVoServer server = null;

            // Any exception while connecting is folded into the null case below.
            try {
                server = EtiVo.Service.Api.EtiVoServer.CreateEtiVoServer(Config.EtiVoServer, Config.EtiVoServerPort, Config.EtiVoServerTimeout, Config.Password);
            } catch {
                server = null;
            }

            // Shows the message, then throws, so the constructor fails and no form is returned to
            // its caller.
            if (server == null) {
                MessageBox.Show("The EtiVo service could not be contacted. Check that EtiVo is running and that your config file correctly points to the service.");
                throw new Exception("Cannot contact EtiVo.");
            }

            return server;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            this.EditAutoTivoTitleLabel = new Label();
            this.EditAutoTivoEpisodeLabel = new Label();
            this.EditAutoTivoAirDateLabel = new Label();
            this.EditAutoTivoCompleteDateLabel = new Label();
            this.EditAutoTivoActiveLabel = new Label();
            this.EditAutoTivoEncoderLabel = new Label();
            this.EditAutoTivoTitleText = new TextBox();
            this.EditAutoTivoEpisodeText = new TextBox();
            this.EditAutoTivoAirDateStart = new TextBox();
            this.EditAutoTivoCompleteDateStart = new TextBox();
            this.EditAutoTivoSubmitButton = new Button();
            this.EditAutoTivoCancelButton = new Button();
            this.EditAutoTivoCompleteDateEnd = new TextBox();
            this.EditAutoTivoAirDateEnd = new TextBox();
            this.EditAutoTivoActiveBox = new ComboBox();
            this.EditAutoTivoEncoderBox = new ComboBox();
            this.EditAutoTivoChannelLabel = new Label();
            this.EditAutoTivoChannelText = new TextBox();

            SuspendLayout();
            // EditAutoTivoTitleLabel
            this.EditAutoTivoTitleLabel.Location = new System.Drawing.Point(8, 16);
            this.EditAutoTivoTitleLabel.Name = "EditAutoTivoTitleLabel";
            this.EditAutoTivoTitleLabel.TabIndex = 0;
            this.EditAutoTivoTitleLabel.Text = "Title: ";

            // EditAutoTivoEpisodeLabel
            this.EditAutoTivoEpisodeLabel.Location = new System.Drawing.Point(8, 48);
            this.EditAutoTivoEpisodeLabel.Name = "EditAutoTivoEpisodeLabel";
            this.EditAutoTivoEpisodeLabel.TabIndex = 1;
            this.EditAutoTivoEpisodeLabel.Text = "Episode: ";

            // EditAutoTivoAirDateLabel
            this.EditAutoTivoAirDateLabel.Location = new System.Drawing.Point(8, 120);
            this.EditAutoTivoAirDateLabel.Name = "EditAutoTivoAirDateLabel";
            this.EditAutoTivoAirDateLabel.Size = new System.Drawing.Size(72, 40);
            this.EditAutoTivoAirDateLabel.TabIndex = 2;
            this.EditAutoTivoAirDateLabel.Text = "Air Date:  (mm/dd/yyyy): ";

            // EditAutoTivoCompleteDateLabel
            this.EditAutoTivoCompleteDateLabel.Location = new System.Drawing.Point(8, 168);
            this.EditAutoTivoCompleteDateLabel.Name = "EditAutoTivoCompleteDateLabel";
            this.EditAutoTivoCompleteDateLabel.Size = new System.Drawing.Size(80, 48);
            this.EditAutoTivoCompleteDateLabel.TabIndex = 3;
            this.EditAutoTivoCompleteDateLabel.Text = "Complete Date (mm/dd/yyyy): ";

            // EditAutoTivoActiveLabel
            this.EditAutoTivoActiveLabel.Location = new System.Drawing.Point(8, 208);
            this.EditAutoTivoActiveLabel.Name = "EditAutoTivoActiveLabel";
            this.EditAutoTivoActiveLabel.Size = new System.Drawing.Size(208, 23);
            this.EditAutoTivoActiveLabel.TabIndex = 4;
            this.EditAutoTivoActiveLabel.Text = "Active: ";

            // EditAutoTivoEncoderLabel
            this.EditAutoTivoEncoderLabel.Location = new System.Drawing.Point(8, 240);
            this.EditAutoTivoEncoderLabel.Name = "EditAutoTivoEncoderLabel";
            this.EditAutoTivoEncoderLabel.TabIndex = 5;
            this.EditAutoTivoEncoderLabel.Text = "Encoder Setting: ";

            // EditAutoTivoTitleText
            this.EditAutoTivoTitleText.Location = new System.Drawing.Point(96, 17);
            this.EditAutoTivoTitleText.Name = "EditAutoTivoTitleText";
            this.EditAutoTivoTitleText.Size = new System.Drawing.Size(232, 20);
            this.EditAutoTivoTitleText.TabIndex = 6;
            this.EditAutoTivoTitleText.Text = "";

            // EditAutoTivoEpisodeText
            this.EditAutoTivoEpisodeText.Location = new System.Drawing.Point(96, 48);
            this.EditAutoTivoEpisodeText.Name = "EditAutoTivoEpisodeText";
            this.EditAutoTivoEpisodeText.Size = new System.Drawing.Size(232, 20);
            this.EditAutoTivoEpisodeText.TabIndex = 7;
            this.EditAutoTivoEpisodeText.Text = "";

            // EditAutoTivoAirDateStart
            this.EditAutoTivoAirDateStart.Location = new System.Drawing.Point(96, 128);
            this.EditAutoTivoAirDateStart.Name = "EditAutoTivoAirDateStart";
            this.EditAutoTivoAirDateStart.Size = new System.Drawing.Size(104, 20);
            this.EditAutoTivoAirDateStart.TabIndex = 8;
            this.EditAutoTivoAirDateStart.Text = "";

            // EditAutoTivoCompleteDateStart
            this.EditAutoTivoCompleteDateStart.Location = new System.Drawing.Point(96, 168);
            this.EditAutoTivoCompleteDateStart.Name = "EditAutoTivoCompleteDateStart";
            this.EditAutoTivoCompleteDateStart.Size = new System.Drawing.Size(104, 20);
            this.EditAutoTivoCompleteDateStart.TabIndex = 9;
            this.EditAutoTivoCompleteDateStart.Text = "";

            // EditAutoTivoSubmitButton
            this.EditAutoTivoSubmitButton.DialogResult = DialogResult.OK;
            this.EditAutoTivoSubmitButton.Location = new System.Drawing.Point(79, 272);
            this.EditAutoTivoSubmitButton.Name = "EditAutoTivoSubmitButton";
            this.EditAutoTivoSubmitButton.TabIndex = 12;
            this.EditAutoTivoSubmitButton.Text = "Submit";

            // EditAutoTivoCancelButton
            this.EditAutoTivoCancelButton.DialogResult = DialogResult.Cancel;
            this.EditAutoTivoCancelButton.Location = new System.Drawing.Point(184, 272);
            this.EditAutoTivoCancelButton.Name = "EditAutoTivoCancelButton";
            this.EditAutoTivoCancelButton.TabIndex = 13;
            this.EditAutoTivoCancelButton.Text = "Cancel";

            // EditAutoTivoCompleteDateEnd
            this.EditAutoTivoCompleteDateEnd.Location = new System.Drawing.Point(216, 168);
            this.EditAutoTivoCompleteDateEnd.Name = "EditAutoTivoCompleteDateEnd";
            this.EditAutoTivoCompleteDateEnd.Size = new System.Drawing.Size(112, 20);
            this.EditAutoTivoCompleteDateEnd.TabIndex = 14;
            this.EditAutoTivoCompleteDateEnd.Text = "";

            // EditAutoTivoAirDateEnd
            this.EditAutoTivoAirDateEnd.Location = new System.Drawing.Point(216, 128);
            this.EditAutoTivoAirDateEnd.Name = "EditAutoTivoAirDateEnd";
            this.EditAutoTivoAirDateEnd.Size = new System.Drawing.Size(112, 20);
            this.EditAutoTivoAirDateEnd.TabIndex = 15;
            this.EditAutoTivoAirDateEnd.Text = "";

            // EditAutoTivoActiveBox
            this.EditAutoTivoActiveBox.Items.AddRange(new object[] {
                "False",
                "True"});
            this.EditAutoTivoActiveBox.Location = new System.Drawing.Point(96, 208);
            this.EditAutoTivoActiveBox.Name = "EditAutoTivoActiveBox";
            this.EditAutoTivoActiveBox.Size = new System.Drawing.Size(232, 21);
            this.EditAutoTivoActiveBox.TabIndex = 16;
            this.EditAutoTivoActiveBox.Text = "False";

            // EditAutoTivoEncoderBox
            this.EditAutoTivoEncoderBox.Location = new System.Drawing.Point(96, 240);
            this.EditAutoTivoEncoderBox.Name = "EditAutoTivoEncoderBox";
            this.EditAutoTivoEncoderBox.Size = new System.Drawing.Size(232, 21);
            this.EditAutoTivoEncoderBox.TabIndex = 17;

            // EditAutoTivoChannelLabel
            this.EditAutoTivoChannelLabel.Location = new System.Drawing.Point(8, 80);
            this.EditAutoTivoChannelLabel.Name = "EditAutoTivoChannelLabel";
            this.EditAutoTivoChannelLabel.TabIndex = 18;
            this.EditAutoTivoChannelLabel.Text = "Channel: ";

            // EditAutoTivoChannelText
            this.EditAutoTivoChannelText.Location = new System.Drawing.Point(96, 80);
            this.EditAutoTivoChannelText.Name = "EditAutoTivoChannelText";
            this.EditAutoTivoChannelText.Size = new System.Drawing.Size(232, 20);
            this.EditAutoTivoChannelText.TabIndex = 19;
            this.EditAutoTivoChannelText.Text = "";
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(336, 302);
            this.Controls.Add(this.EditAutoTivoChannelText);
            this.Controls.Add(this.EditAutoTivoChannelLabel);
            this.Controls.Add(this.EditAutoTivoEncoderBox);
            this.Controls.Add(this.EditAutoTivoActiveBox);
            this.Controls.Add(this.EditAutoTivoAirDateEnd);
            this.Controls.Add(this.EditAutoTivoCompleteDateEnd);
            this.Controls.Add(this.EditAutoTivoCompleteDateStart);
            this.Controls.Add(this.EditAutoTivoAirDateStart);
            this.Controls.Add(this.EditAutoTivoEpisodeText);
            this.Controls.Add(this.EditAutoTivoTitleText);
            this.Controls.Add(this.EditAutoTivoCancelButton);
            this.Controls.Add(this.EditAutoTivoSubmitButton);
            this.Controls.Add(this.EditAutoTivoEncoderLabel);
            this.Controls.Add(this.EditAutoTivoActiveLabel);
            this.Controls.Add(this.EditAutoTivoCompleteDateLabel);
            this.Controls.Add(this.EditAutoTivoAirDateLabel);
            this.Controls.Add(this.EditAutoTivoEpisodeLabel);
            this.Controls.Add(this.EditAutoTivoTitleLabel);
            this.Name = "AddEditAutoTivoItem";
            this.Text = "AddEditAutoTivoItem";
            ResumeLayout(false);
        }
        #endregion
    }
}
