namespace GlobalCustomerEditAddin
{
    partial class CustomerFrm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomerFrm));
            this.tbState = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbAddress2 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbAddress1 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbPhoneNumber = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbAccountNumber = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbEmailAddress = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblVersion = new System.Windows.Forms.Label();
            this.tbFaxNumber = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbCity = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbCountry = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbPostal = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbCustomText1 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbCustomText2 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbCustomText3 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbCustomText4 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbCustomText5 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.dgvShipTo = new System.Windows.Forms.DataGridView();
            this.ShipToID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShipToName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShipToCompany = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShipToAddress1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShipToAddress2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShipToCity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShipToState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShipToCountry = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShipToPostal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShipToPhone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShipToFax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShipToEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label16 = new System.Windows.Forms.Label();
            this.gbShipTo = new System.Windows.Forms.GroupBox();
            this.tbShToName = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.tbShToFaxNumber = new System.Windows.Forms.TextBox();
            this.tbShToCompany = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.tbShToPhoneNumber = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.tbShToPostal = new System.Windows.Forms.TextBox();
            this.tbShToEmailAddress = new System.Windows.Forms.TextBox();
            this.tbShToAddress1 = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.tbShToCountry = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.tbShToAddress2 = new System.Windows.Forms.TextBox();
            this.tbShToCity = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.tbShToState = new System.Windows.Forms.TextBox();
            this.tbFirstName = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.tbLastName = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.tbCompany = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvShipTo)).BeginInit();
            this.gbShipTo.SuspendLayout();
            this.SuspendLayout();

            this.tbState.Location = new System.Drawing.Point(111, 242);
            this.tbState.MaxLength = 20;
            this.tbState.Name = "tbState";
            this.tbState.Size = new System.Drawing.Size(171, 20);
            this.tbState.TabIndex = 7;

            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(65, 245);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 13);
            this.label6.TabIndex = 114;
            this.label6.Text = "State:";

            this.tbAddress2.Location = new System.Drawing.Point(111, 168);
            this.tbAddress2.MaxLength = 50;
            this.tbAddress2.Multiline = true;
            this.tbAddress2.Name = "tbAddress2";
            this.tbAddress2.Size = new System.Drawing.Size(171, 40);
            this.tbAddress2.TabIndex = 5;

            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(43, 173);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 13);
            this.label5.TabIndex = 113;
            this.label5.Text = "Address 2:";

            this.tbAddress1.Location = new System.Drawing.Point(111, 121);
            this.tbAddress1.MaxLength = 50;
            this.tbAddress1.Multiline = true;
            this.tbAddress1.Name = "tbAddress1";
            this.tbAddress1.Size = new System.Drawing.Size(171, 40);
            this.tbAddress1.TabIndex = 4;

            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(52, 124);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 13);
            this.label4.TabIndex = 112;
            this.label4.Text = "Address:";

            this.tbPhoneNumber.Location = new System.Drawing.Point(111, 323);
            this.tbPhoneNumber.MaxLength = 30;
            this.tbPhoneNumber.Name = "tbPhoneNumber";
            this.tbPhoneNumber.Size = new System.Drawing.Size(171, 20);
            this.tbPhoneNumber.TabIndex = 10;

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 326);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 13);
            this.label3.TabIndex = 111;
            this.label3.Text = "Phone Number:";

            this.tbAccountNumber.Location = new System.Drawing.Point(111, 14);
            this.tbAccountNumber.Name = "tbAccountNumber";
            this.tbAccountNumber.ReadOnly = true;
            this.tbAccountNumber.Size = new System.Drawing.Size(171, 20);
            this.tbAccountNumber.TabIndex = 0;

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 110;
            this.label2.Text = "Account Number:";

            this.tbEmailAddress.Location = new System.Drawing.Point(111, 377);
            this.tbEmailAddress.MaxLength = 255;
            this.tbEmailAddress.Name = "tbEmailAddress";
            this.tbEmailAddress.Size = new System.Drawing.Size(171, 20);
            this.tbEmailAddress.TabIndex = 12;

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 380);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 109;
            this.label1.Text = "Email Address:";

            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(341, 537);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 23);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOK.Location = new System.Drawing.Point(241, 537);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(77, 23);
            this.btnOK.TabIndex = 21;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);

            this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(7, 546);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(40, 13);
            this.lblVersion.TabIndex = 108;
            this.lblVersion.Text = "0.0.0.0";

            this.tbFaxNumber.Location = new System.Drawing.Point(111, 350);
            this.tbFaxNumber.MaxLength = 30;
            this.tbFaxNumber.Name = "tbFaxNumber";
            this.tbFaxNumber.Size = new System.Drawing.Size(171, 20);
            this.tbFaxNumber.TabIndex = 11;

            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(33, 353);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(67, 13);
            this.label7.TabIndex = 117;
            this.label7.Text = "Fax Number:";

            this.tbCity.Location = new System.Drawing.Point(111, 215);
            this.tbCity.MaxLength = 50;
            this.tbCity.Name = "tbCity";
            this.tbCity.Size = new System.Drawing.Size(171, 20);
            this.tbCity.TabIndex = 6;

            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(73, 218);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(27, 13);
            this.label8.TabIndex = 119;
            this.label8.Text = "City:";

            this.tbCountry.Location = new System.Drawing.Point(111, 269);
            this.tbCountry.MaxLength = 20;
            this.tbCountry.Name = "tbCountry";
            this.tbCountry.Size = new System.Drawing.Size(171, 20);
            this.tbCountry.TabIndex = 8;

            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(54, 272);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(46, 13);
            this.label9.TabIndex = 121;
            this.label9.Text = "Country:";

            this.tbPostal.Location = new System.Drawing.Point(111, 296);
            this.tbPostal.MaxLength = 15;
            this.tbPostal.Name = "tbPostal";
            this.tbPostal.Size = new System.Drawing.Size(171, 20);
            this.tbPostal.TabIndex = 9;

            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(13, 299);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(87, 13);
            this.label10.TabIndex = 123;
            this.label10.Text = "Zip/Postal Code:";

            this.tbCustomText1.Location = new System.Drawing.Point(111, 404);
            this.tbCustomText1.MaxLength = 30;
            this.tbCustomText1.Name = "tbCustomText1";
            this.tbCustomText1.Size = new System.Drawing.Size(171, 20);
            this.tbCustomText1.TabIndex = 13;

            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(22, 407);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(78, 13);
            this.label11.TabIndex = 125;
            this.label11.Text = "Custom Text 1:";

            this.tbCustomText2.Location = new System.Drawing.Point(111, 430);
            this.tbCustomText2.MaxLength = 30;
            this.tbCustomText2.Name = "tbCustomText2";
            this.tbCustomText2.Size = new System.Drawing.Size(171, 20);
            this.tbCustomText2.TabIndex = 14;

            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(22, 433);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(78, 13);
            this.label12.TabIndex = 127;
            this.label12.Text = "Custom Text 2:";

            this.tbCustomText3.Location = new System.Drawing.Point(111, 456);
            this.tbCustomText3.MaxLength = 30;
            this.tbCustomText3.Name = "tbCustomText3";
            this.tbCustomText3.Size = new System.Drawing.Size(171, 20);
            this.tbCustomText3.TabIndex = 15;

            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(22, 459);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(78, 13);
            this.label13.TabIndex = 129;
            this.label13.Text = "Custom Text 3:";

            this.tbCustomText4.Location = new System.Drawing.Point(111, 482);
            this.tbCustomText4.MaxLength = 30;
            this.tbCustomText4.Name = "tbCustomText4";
            this.tbCustomText4.Size = new System.Drawing.Size(171, 20);
            this.tbCustomText4.TabIndex = 16;

            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(22, 485);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(78, 13);
            this.label14.TabIndex = 131;
            this.label14.Text = "Custom Text 4:";

            this.tbCustomText5.Location = new System.Drawing.Point(111, 508);
            this.tbCustomText5.MaxLength = 30;
            this.tbCustomText5.Name = "tbCustomText5";
            this.tbCustomText5.Size = new System.Drawing.Size(171, 20);
            this.tbCustomText5.TabIndex = 17;

            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(22, 511);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(78, 13);
            this.label15.TabIndex = 133;
            this.label15.Text = "Custom Text 5:";

            this.dgvShipTo.AllowUserToAddRows = false;
            this.dgvShipTo.AllowUserToDeleteRows = false;
            this.dgvShipTo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvShipTo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvShipTo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ShipToID,
            this.ShipToName,
            this.ShipToCompany,
            this.ShipToAddress1,
            this.ShipToAddress2,
            this.ShipToCity,
            this.ShipToState,
            this.ShipToCountry,
            this.ShipToPostal,
            this.ShipToPhone,
            this.ShipToFax,
            this.ShipToEmail});
            this.dgvShipTo.Location = new System.Drawing.Point(305, 33);
            this.dgvShipTo.MultiSelect = false;
            this.dgvShipTo.Name = "dgvShipTo";
            this.dgvShipTo.ReadOnly = true;
            this.dgvShipTo.RowHeadersVisible = false;
            this.dgvShipTo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvShipTo.Size = new System.Drawing.Size(343, 147);
            this.dgvShipTo.TabIndex = 19;
            this.dgvShipTo.SelectionChanged += new System.EventHandler(this.dgvShipTo_SelectionChanged);

            this.ShipToID.HeaderText = "ShipToID";
            this.ShipToID.Name = "ShipToID";
            this.ShipToID.ReadOnly = true;
            this.ShipToID.Visible = false;

            this.ShipToName.FillWeight = 80F;
            this.ShipToName.HeaderText = "Name";
            this.ShipToName.Name = "ShipToName";
            this.ShipToName.ReadOnly = true;

            this.ShipToCompany.HeaderText = "ShipToCompany";
            this.ShipToCompany.Name = "ShipToCompany";
            this.ShipToCompany.ReadOnly = true;
            this.ShipToCompany.Visible = false;

            this.ShipToAddress1.HeaderText = "Address";
            this.ShipToAddress1.Name = "ShipToAddress1";
            this.ShipToAddress1.ReadOnly = true;

            this.ShipToAddress2.HeaderText = "ShipToAddress2";
            this.ShipToAddress2.Name = "ShipToAddress2";
            this.ShipToAddress2.ReadOnly = true;
            this.ShipToAddress2.Visible = false;

            this.ShipToCity.HeaderText = "ShipToCity";
            this.ShipToCity.Name = "ShipToCity";
            this.ShipToCity.ReadOnly = true;
            this.ShipToCity.Visible = false;

            this.ShipToState.HeaderText = "ShipToState";
            this.ShipToState.Name = "ShipToState";
            this.ShipToState.ReadOnly = true;
            this.ShipToState.Visible = false;

            this.ShipToCountry.HeaderText = "ShipToCountry";
            this.ShipToCountry.Name = "ShipToCountry";
            this.ShipToCountry.ReadOnly = true;
            this.ShipToCountry.Visible = false;

            this.ShipToPostal.HeaderText = "ShipToPostal";
            this.ShipToPostal.Name = "ShipToPostal";
            this.ShipToPostal.ReadOnly = true;
            this.ShipToPostal.Visible = false;

            this.ShipToPhone.FillWeight = 60F;
            this.ShipToPhone.HeaderText = "Phone #";
            this.ShipToPhone.Name = "ShipToPhone";
            this.ShipToPhone.ReadOnly = true;

            this.ShipToFax.HeaderText = "ShipToFaxNumber";
            this.ShipToFax.Name = "ShipToFax";
            this.ShipToFax.ReadOnly = true;
            this.ShipToFax.Visible = false;

            this.ShipToEmail.HeaderText = "ShipToEmail";
            this.ShipToEmail.Name = "ShipToEmail";
            this.ShipToEmail.ReadOnly = true;
            this.ShipToEmail.Visible = false;

            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(302, 12);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(243, 13);
            this.label16.TabIndex = 18;
            this.label16.Text = "Shipping addresses associated with this customer:";

            this.gbShipTo.Controls.Add(this.tbShToName);
            this.gbShipTo.Controls.Add(this.label27);
            this.gbShipTo.Controls.Add(this.tbShToFaxNumber);
            this.gbShipTo.Controls.Add(this.tbShToCompany);
            this.gbShipTo.Controls.Add(this.label24);
            this.gbShipTo.Controls.Add(this.label23);
            this.gbShipTo.Controls.Add(this.tbShToPhoneNumber);
            this.gbShipTo.Controls.Add(this.label25);
            this.gbShipTo.Controls.Add(this.tbShToPostal);
            this.gbShipTo.Controls.Add(this.tbShToEmailAddress);
            this.gbShipTo.Controls.Add(this.tbShToAddress1);
            this.gbShipTo.Controls.Add(this.label26);
            this.gbShipTo.Controls.Add(this.label17);
            this.gbShipTo.Controls.Add(this.label22);
            this.gbShipTo.Controls.Add(this.tbShToCountry);
            this.gbShipTo.Controls.Add(this.label21);
            this.gbShipTo.Controls.Add(this.label18);
            this.gbShipTo.Controls.Add(this.tbShToAddress2);
            this.gbShipTo.Controls.Add(this.tbShToCity);
            this.gbShipTo.Controls.Add(this.label20);
            this.gbShipTo.Controls.Add(this.label19);
            this.gbShipTo.Controls.Add(this.tbShToState);
            this.gbShipTo.Location = new System.Drawing.Point(305, 186);
            this.gbShipTo.Name = "gbShipTo";
            this.gbShipTo.Size = new System.Drawing.Size(343, 342);
            this.gbShipTo.TabIndex = 20;
            this.gbShipTo.TabStop = false;
            this.gbShipTo.Text = "Ship To";

            this.tbShToName.Location = new System.Drawing.Point(117, 13);
            this.tbShToName.MaxLength = 50;
            this.tbShToName.Name = "tbShToName";
            this.tbShToName.Size = new System.Drawing.Size(193, 20);
            this.tbShToName.TabIndex = 0;
            this.tbShToName.TextChanged += new System.EventHandler(this.ShipToTextChanged);

            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(70, 16);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(38, 13);
            this.label27.TabIndex = 152;
            this.label27.Text = "Name:";

            this.tbShToFaxNumber.Location = new System.Drawing.Point(117, 287);
            this.tbShToFaxNumber.MaxLength = 30;
            this.tbShToFaxNumber.Name = "tbShToFaxNumber";
            this.tbShToFaxNumber.Size = new System.Drawing.Size(193, 20);
            this.tbShToFaxNumber.TabIndex = 9;
            this.tbShToFaxNumber.TextChanged += new System.EventHandler(this.ShipToTextChanged);

            this.tbShToCompany.Location = new System.Drawing.Point(117, 39);
            this.tbShToCompany.MaxLength = 50;
            this.tbShToCompany.Name = "tbShToCompany";
            this.tbShToCompany.Size = new System.Drawing.Size(193, 20);
            this.tbShToCompany.TabIndex = 1;
            this.tbShToCompany.TextChanged += new System.EventHandler(this.ShipToTextChanged);

            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(41, 291);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(67, 13);
            this.label24.TabIndex = 142;
            this.label24.Text = "Fax Number:";

            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(54, 42);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(54, 13);
            this.label23.TabIndex = 150;
            this.label23.Text = "Company:";

            this.tbShToPhoneNumber.Location = new System.Drawing.Point(117, 261);
            this.tbShToPhoneNumber.MaxLength = 30;
            this.tbShToPhoneNumber.Name = "tbShToPhoneNumber";
            this.tbShToPhoneNumber.Size = new System.Drawing.Size(193, 20);
            this.tbShToPhoneNumber.TabIndex = 8;
            this.tbShToPhoneNumber.TextChanged += new System.EventHandler(this.ShipToTextChanged);

            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(27, 265);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(81, 13);
            this.label25.TabIndex = 141;
            this.label25.Text = "Phone Number:";

            this.tbShToPostal.Location = new System.Drawing.Point(117, 235);
            this.tbShToPostal.MaxLength = 15;
            this.tbShToPostal.Name = "tbShToPostal";
            this.tbShToPostal.Size = new System.Drawing.Size(193, 20);
            this.tbShToPostal.TabIndex = 7;
            this.tbShToPostal.TextChanged += new System.EventHandler(this.ShipToTextChanged);

            this.tbShToEmailAddress.Location = new System.Drawing.Point(117, 313);
            this.tbShToEmailAddress.MaxLength = 255;
            this.tbShToEmailAddress.Name = "tbShToEmailAddress";
            this.tbShToEmailAddress.Size = new System.Drawing.Size(193, 20);
            this.tbShToEmailAddress.TabIndex = 10;
            this.tbShToEmailAddress.TextChanged += new System.EventHandler(this.ShipToTextChanged);

            this.tbShToAddress1.Location = new System.Drawing.Point(117, 65);
            this.tbShToAddress1.MaxLength = 50;
            this.tbShToAddress1.Multiline = true;
            this.tbShToAddress1.Name = "tbShToAddress1";
            this.tbShToAddress1.Size = new System.Drawing.Size(193, 40);
            this.tbShToAddress1.TabIndex = 2;
            this.tbShToAddress1.TextChanged += new System.EventHandler(this.ShipToTextChanged);

            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(32, 317);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(76, 13);
            this.label26.TabIndex = 140;
            this.label26.Text = "Email Address:";

            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(21, 239);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(87, 13);
            this.label17.TabIndex = 148;
            this.label17.Text = "Zip/Postal Code:";

            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(60, 68);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(48, 13);
            this.label22.TabIndex = 143;
            this.label22.Text = "Address:";

            this.tbShToCountry.Location = new System.Drawing.Point(117, 209);
            this.tbShToCountry.MaxLength = 20;
            this.tbShToCountry.Name = "tbShToCountry";
            this.tbShToCountry.Size = new System.Drawing.Size(193, 20);
            this.tbShToCountry.TabIndex = 6;
            this.tbShToCountry.TextChanged += new System.EventHandler(this.ShipToTextChanged);

            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(51, 116);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(57, 13);
            this.label21.TabIndex = 144;
            this.label21.Text = "Address 2:";

            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(62, 213);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(46, 13);
            this.label18.TabIndex = 147;
            this.label18.Text = "Country:";

            this.tbShToAddress2.Location = new System.Drawing.Point(117, 111);
            this.tbShToAddress2.MaxLength = 50;
            this.tbShToAddress2.Multiline = true;
            this.tbShToAddress2.Name = "tbShToAddress2";
            this.tbShToAddress2.Size = new System.Drawing.Size(193, 40);
            this.tbShToAddress2.TabIndex = 3;
            this.tbShToAddress2.TextChanged += new System.EventHandler(this.ShipToTextChanged);

            this.tbShToCity.Location = new System.Drawing.Point(117, 157);
            this.tbShToCity.MaxLength = 50;
            this.tbShToCity.Name = "tbShToCity";
            this.tbShToCity.Size = new System.Drawing.Size(193, 20);
            this.tbShToCity.TabIndex = 4;
            this.tbShToCity.TextChanged += new System.EventHandler(this.ShipToTextChanged);

            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(73, 187);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(35, 13);
            this.label20.TabIndex = 145;
            this.label20.Text = "State:";

            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(81, 161);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(27, 13);
            this.label19.TabIndex = 146;
            this.label19.Text = "City:";

            this.tbShToState.Location = new System.Drawing.Point(117, 183);
            this.tbShToState.MaxLength = 20;
            this.tbShToState.Name = "tbShToState";
            this.tbShToState.Size = new System.Drawing.Size(193, 20);
            this.tbShToState.TabIndex = 5;
            this.tbShToState.TextChanged += new System.EventHandler(this.ShipToTextChanged);

            this.tbFirstName.Location = new System.Drawing.Point(111, 68);
            this.tbFirstName.MaxLength = 30;
            this.tbFirstName.Name = "tbFirstName";
            this.tbFirstName.Size = new System.Drawing.Size(171, 20);
            this.tbFirstName.TabIndex = 2;

            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(40, 71);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(60, 13);
            this.label28.TabIndex = 156;
            this.label28.Text = "First Name:";

            this.tbLastName.Location = new System.Drawing.Point(111, 94);
            this.tbLastName.MaxLength = 50;
            this.tbLastName.Name = "tbLastName";
            this.tbLastName.Size = new System.Drawing.Size(171, 20);
            this.tbLastName.TabIndex = 3;

            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(39, 97);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(61, 13);
            this.label29.TabIndex = 155;
            this.label29.Text = "Last Name:";

            this.tbCompany.Location = new System.Drawing.Point(111, 42);
            this.tbCompany.MaxLength = 50;
            this.tbCompany.Name = "tbCompany";
            this.tbCompany.Size = new System.Drawing.Size(171, 20);
            this.tbCompany.TabIndex = 1;

            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(46, 45);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(54, 13);
            this.label30.TabIndex = 158;
            this.label30.Text = "Company:";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(659, 571);
            this.Controls.Add(this.tbCompany);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.tbFirstName);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.gbShipTo);
            this.Controls.Add(this.tbLastName);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.dgvShipTo);
            this.Controls.Add(this.tbCustomText5);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.tbCustomText4);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.tbCustomText3);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.tbCustomText2);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.tbCustomText1);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.tbPostal);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.tbCountry);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tbCity);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tbFaxNumber);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbState);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbAddress2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbAddress1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbPhoneNumber);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbAccountNumber);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbEmailAddress);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblVersion);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomerFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Customer Information";
            this.Load += new System.EventHandler(this.CustomerFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvShipTo)).EndInit();
            this.gbShipTo.ResumeLayout(false);
            this.gbShipTo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tbState;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbAddress2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbAddress1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbPhoneNumber;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbAccountNumber;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbEmailAddress;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.TextBox tbFaxNumber;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbCity;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbCountry;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbPostal;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbCustomText1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbCustomText2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tbCustomText3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tbCustomText4;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tbCustomText5;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.DataGridView dgvShipTo;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox gbShipTo;
        private System.Windows.Forms.TextBox tbShToFaxNumber;
        private System.Windows.Forms.TextBox tbShToCompany;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox tbShToPhoneNumber;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox tbShToPostal;
        private System.Windows.Forms.TextBox tbShToEmailAddress;
        private System.Windows.Forms.TextBox tbShToAddress1;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox tbShToCountry;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox tbShToAddress2;
        private System.Windows.Forms.TextBox tbShToCity;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox tbShToState;
        private System.Windows.Forms.TextBox tbShToName;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShipToID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShipToName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShipToCompany;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShipToAddress1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShipToAddress2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShipToCity;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShipToState;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShipToCountry;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShipToPostal;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShipToPhone;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShipToFax;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShipToEmail;
        private System.Windows.Forms.TextBox tbFirstName;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox tbLastName;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox tbCompany;
        private System.Windows.Forms.Label label30;
    }
}
