-- The add-in's own table in the HQ database, read by CustomButton.GetSetting. Its AccountTypes
-- setting lists the account type IDs whose global customers the add-in may edit.
CREATE TABLE GlobalCustomerEditSettings (ID INT IDENTITY, Field NVARCHAR(512), Setting NVARCHAR(512))
