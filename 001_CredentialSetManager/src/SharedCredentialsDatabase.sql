-- The credential store that CredentialManager opens beside its assembly; the build makes it into SharedCredentialsDatabase.mdb with sqlite3.
CREATE TABLE Devices (ID INT PRIMARY KEY, IP TEXT, DeviceName TEXT);
CREATE TABLE CommunityStrings (ID INT PRIMARY KEY, CommunityString TEXT);
CREATE TABLE CommunityRelations (ID INT PRIMARY KEY, IPKey INT, CommunityKey INT);
CREATE TABLE CredentialsSetName (ID INT PRIMARY KEY, CredentialSetName TEXT);
CREATE TABLE CredentialsSet (ID INT PRIMARY KEY, CSKey INT, UserName TEXT, ContextName TEXT, AuthenticationPassword TEXT, AuthenticationType TEXT, AuthenticationKey TEXT, PrivatePassword TEXT, PrivateType TEXT, PrivateKey TEXT);
CREATE TABLE SNMP3Relations (ID INT PRIMARY KEY, IPKey INT, SNMP3CredentialKey INT);
