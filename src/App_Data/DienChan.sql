CREATE TABLE Users (UserID INTEGER PRIMARY KEY AUTOINCREMENT, UserName TEXT NOT NULL UNIQUE, Password TEXT NOT NULL, IsAdmin INTEGER NOT NULL DEFAULT 0);
CREATE TABLE License (LicenseKey TEXT PRIMARY KEY);
CREATE TABLE Lang (LangID TEXT NOT NULL, Screen TEXT NOT NULL, KeyName TEXT NOT NULL, Value TEXT NOT NULL);
CREATE TABLE Body (PositionID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT);
CREATE TABLE SubBody (SubPositionID INTEGER PRIMARY KEY AUTOINCREMENT, PositionID INTEGER NOT NULL, Name TEXT);
CREATE TABLE Point (PointID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, X INTEGER NOT NULL, Y INTEGER NOT NULL, PositionID INTEGER NOT NULL DEFAULT 0, MirronID INTEGER NOT NULL DEFAULT 0);
CREATE TABLE GroupHuyet (GroupID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, Description TEXT, Points TEXT, IsPass INTEGER NOT NULL DEFAULT 0);
CREATE TABLE GroupHuyetLink (LinkID INTEGER PRIMARY KEY AUTOINCREMENT, GroupID INTEGER NOT NULL, Link TEXT);
CREATE TABLE MainSystemPara (ImageWidth INTEGER NOT NULL, ImageHeight INTEGER NOT NULL, PointSize INTEGER NOT NULL, PointColor TEXT NOT NULL);

INSERT INTO Users (UserName, Password, IsAdmin) VALUES ('admin', 'admin', 1);
INSERT INTO MainSystemPara VALUES (600, 800, 12, '#FF0000');
INSERT INTO Lang VALUES
('vi', 'Login', 'Title', 'Đăng nhập'), ('vi', 'Login', 'UserName', 'Tên đăng nhập'), ('vi', 'Login', 'Password', 'Mật khẩu'),
('vi', 'Login', 'LicenseKey', 'Mã bản quyền'), ('vi', 'Login', 'Submit', 'Đăng nhập'),
('en', 'Login', 'Title', 'Sign in'), ('en', 'Login', 'UserName', 'User name'), ('en', 'Login', 'Password', 'Password'),
('en', 'Login', 'LicenseKey', 'Licence key'), ('en', 'Login', 'Submit', 'Sign in'),
('vi', 'Main', 'Points', 'Huyệt'), ('vi', 'Main', 'Groups', 'Bộ huyệt'), ('vi', 'Main', 'Report', 'Báo cáo'),
('vi', 'Main', 'Admin', 'Quản trị'), ('vi', 'Main', 'LogOut', 'Đăng xuất'),
('en', 'Main', 'Points', 'Points'), ('en', 'Main', 'Groups', 'Point groups'), ('en', 'Main', 'Report', 'Report'),
('en', 'Main', 'Admin', 'Administration'), ('en', 'Main', 'LogOut', 'Log out');
