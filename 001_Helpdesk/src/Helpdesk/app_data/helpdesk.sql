-- IT服务台数据库结构与初始数据 (SQL Server)

CREATE TABLE [dbo].[helpdesk_lists] (
    id int IDENTITY(1,1) PRIMARY KEY, createdate datetime NOT NULL DEFAULT getdate(),
    category1id int, category1name nvarchar(100), category2id int, category2name nvarchar(100), category3id int, category3name nvarchar(100),
    title nvarchar(200), priority nvarchar(50), status nvarchar(50), contents nvarchar(max),
    assettag nvarchar(200), serial nvarchar(200), os nvarchar(200), pcname nvarchar(200), ip nvarchar(200), bit32 nvarchar(200), usercheck nvarchar(200), ie nvarchar(200), mainboardserialno nvarchar(200), mainboardmanufacturer nvarchar(200),
    contactname nvarchar(100), contactdept nvarchar(100), contacttel nvarchar(100), contactemail nvarchar(100),
    uid int, username nvarchar(50), email nvarchar(100), islock int NOT NULL DEFAULT 0, ispublic int NOT NULL DEFAULT 0, ispop int DEFAULT 0,
    hour decimal(9,1) NOT NULL DEFAULT 0, isclose int NOT NULL DEFAULT 0, sladate datetime, handleid int NULL, handleby nvarchar(50) NULL, handledate datetime NULL,
    closedate datetime NULL, closeby nvarchar(50) NULL, starttime datetime NULL, method nvarchar(50), ispoint int NOT NULL DEFAULT 0, assignuid int NULL
)
GO
CREATE TABLE [dbo].[helphesk_categories] (
    id int IDENTITY(1,1) PRIMARY KEY, catname nvarchar(100) NOT NULL, parentid int NOT NULL DEFAULT 0, orderid int DEFAULT 0, depth int DEFAULT 0, uids nvarchar(1000), usernames nvarchar(2000)
)
GO
CREATE TABLE [dbo].[helpdesk_enum] (
    id int PRIMARY KEY, name nvarchar(50), color nvarchar(20), types nvarchar(20), sla int NOT NULL DEFAULT 0, orderid int DEFAULT 0
)
GO
CREATE TABLE [dbo].[helplist_reply] (
    id int IDENTITY(1,1) PRIMARY KEY, ticketid int, contents nvarchar(max), replydate datetime, replyuser nvarchar(50), replyuserid int, userrole nvarchar(20) NULL
)
GO
CREATE TABLE [dbo].[helpdesk_logs] (
    id int IDENTITY(1,1) PRIMARY KEY, types nvarchar(50), title nvarchar(500) NULL, contents nvarchar(max), tid int DEFAULT 0, username nvarchar(50), adddate datetime DEFAULT getdate()
)
GO
CREATE TABLE [dbo].[helpdesk_assigntome] (
    id int IDENTITY(1,1) PRIMARY KEY, tid int, touid int, fromusername nvarchar(50), isread int DEFAULT 0, createdate datetime DEFAULT getdate()
)
GO
CREATE TABLE [dbo].[helpdesk_iassign] (
    id int IDENTITY(1,1) PRIMARY KEY, tid int, fromuid int, tousername nvarchar(50), isread int DEFAULT 0, createdate datetime DEFAULT getdate()
)
GO
CREATE TABLE [dbo].[helpdesk_favourite] (
    id int IDENTITY(1,1) PRIMARY KEY, uid int, tid int, favtitle nvarchar(200), priority nvarchar(50), subname nvarchar(100), createdate datetime DEFAULT getdate()
)
GO
CREATE TABLE [dbo].[Helpdesk_PointList] (
    id int IDENTITY(1,1) PRIMARY KEY, tid int, supportid int, uid int, category1id int, category2id int, respoint int, techpoint int, serpoint int, totalpoint int,
    supportuser nvarchar(100), username nvarchar(100), category1name nvarchar(100), category2name nvarchar(100), totaltext nvarchar(100), note nvarchar(max), isprocess int DEFAULT 0, createdate datetime DEFAULT getdate()
)
GO
CREATE TABLE [dbo].[helpdesk_sday] (
    id int IDENTITY(1,1) PRIMARY KEY, sdate datetime, isworkday int, calid int
)
GO
CREATE TABLE [dbo].[users_users] (
    uid int IDENTITY(1,1) PRIMARY KEY, username nvarchar(50), password nvarchar(200), displayname nvarchar(50), department nvarchar(100),
    tel nvarchar(50), mobile nvarchar(50), fax nvarchar(50), email nvarchar(100), staffcode nvarchar(50), pinyin nvarchar(100), office nvarchar(100), title nvarchar(100), city nvarchar(100), company nvarchar(100),
    sex nvarchar(10), intro nvarchar(max), avtor nvarchar(200) DEFAULT 'images/avtor.jpg', issec int DEFAULT 0, ismgr int DEFAULT 0, isstaff int DEFAULT 0, createdate datetime DEFAULT getdate()
)
GO
CREATE TABLE [dbo].[users_usersinroles] (
    id int IDENTITY(1,1) PRIMARY KEY, uid int, rolename nvarchar(50)
)
GO
CREATE TABLE [dbo].[users_roles] (
    id int IDENTITY(1,1) PRIMARY KEY, rolename nvarchar(50)
)
GO
CREATE TABLE [dbo].[users_dept] (
    id int IDENTITY(1,1) PRIMARY KEY, catname nvarchar(100), orderid int DEFAULT 0, parentid int DEFAULT 0
)
GO
CREATE TABLE [dbo].[helpdesk_pc] (
    id int IDENTITY(1,1) PRIMARY KEY, pcname nvarchar(200), assettag nvarchar(200), spec nvarchar(200), serial nvarchar(200), dept nvarchar(200), enduser nvarchar(200), usetype nvarchar(200), usestatus nvarchar(200),
    os nvarchar(200), office nvarchar(200), display nvarchar(200), mainboardserialno nvarchar(200), mainboardmanufacture nvarchar(200), storeplace nvarchar(200), ip nvarchar(200), mac nvarchar(200),
    prezver1 nvarchar(200), prezver2 nvarchar(200), belongto nvarchar(200), addby nvarchar(200), cpu nvarchar(200), mem nvarchar(200), harddisk nvarchar(200), mouse nvarchar(200), keyboard nvarchar(200),
    cd nvarchar(200), netcard nvarchar(200), sound nvarchar(200), note nvarchar(max), buydate datetime, expiredate datetime, adddate datetime NULL, lastupdatedate datetime NULL, adduid int
)
GO
CREATE TABLE [dbo].[helpdesk_pc_details] (
    id int IDENTITY(1,1) PRIMARY KEY, pcid int, pname nvarchar(100), pvalue nvarchar(500), types nvarchar(20)
)
GO
CREATE TABLE [dbo].[helpdesk_pc_param] (
    id int IDENTITY(1,1) PRIMARY KEY, paramname nvarchar(100), types nvarchar(50), orderid int DEFAULT 0, parentname nvarchar(100) NULL
)
GO
CREATE TABLE [dbo].[helpdesk_pc_logs] (
    id int IDENTITY(1,1) PRIMARY KEY, pcid int, pcname nvarchar(100), optype nvarchar(50), opdate datetime, contents nvarchar(max), opuser nvarchar(50)
)
GO
CREATE TABLE [dbo].[helpdesk_pc_asset] (
    id int IDENTITY(1,1) PRIMARY KEY, assetname nvarchar(200), manufacturer nvarchar(200), ip nvarchar(200), mac nvarchar(200), types nvarchar(200), usestatus nvarchar(200), belongto nvarchar(200), dept nvarchar(200),
    enduser nvarchar(200), connecttype nvarchar(200), serialno nvarchar(200), storeplace nvarchar(200), provider nvarchar(200), contactname nvarchar(200), contacttel nvarchar(200), prev1 nvarchar(200), prev2 nvarchar(200),
    price nvarchar(50), buydate datetime, expiredate datetime, notes nvarchar(max), opusername nvarchar(50), opdate datetime, lastopusername nvarchar(50), lastopdate datetime, manufacture nvarchar(100), storein nvarchar(100)
)
GO
CREATE TABLE [dbo].[helpdesk_software] (
    id int IDENTITY(1,1) PRIMARY KEY, softwarename nvarchar(200), manufacturer nvarchar(200), serialno nvarchar(200), types nvarchar(200), belongto nvarchar(200), dept nvarchar(200), version nvarchar(200),
    limitedusers nvarchar(200), contactname nvarchar(200), contacttel nvarchar(200), price nvarchar(200), lng nvarchar(200), os nvarchar(200), db nvarchar(200), prev1 nvarchar(200), prev2 nvarchar(200), notes nvarchar(max),
    buydate datetime, expiredate datetime, opusername nvarchar(50), opdate datetime, lastopusername nvarchar(50), lastopdate datetime, manufacture nvarchar(100)
)
GO
CREATE TABLE [dbo].[helpdesk_svr] (
    id int IDENTITY(1,1) PRIMARY KEY, ip nvarchar(50), friendname nvarchar(100), ip10 bigint, svrtype nvarchar(50), note nvarchar(max), isalert int DEFAULT 0
)
GO
CREATE TABLE [dbo].[helpdesk_svrdisk] (
    id int IDENTITY(1,1) PRIMARY KEY, ip nvarchar(50), diskname nvarchar(50), total decimal(18,2), used decimal(18,2), free decimal(18,2), isalert int DEFAULT 0
)
GO
CREATE TABLE [dbo].[helpdesk_report] (
    id int IDENTITY(1,1) PRIMARY KEY, uid int, username nvarchar(50), title nvarchar(100), keypoint nvarchar(max), summary nvarchar(max), nextplan nvarchar(max),
    subject nvarchar(200), types nvarchar(50), contents nvarchar(max), reportstart datetime, reportend datetime, planstart datetime, planend datetime, commstatus int NULL, createdate datetime DEFAULT getdate()
)
GO
CREATE TABLE [dbo].[helpdesk_reportdetail] (
    id int IDENTITY(1,1) PRIMARY KEY, rid int, contents nvarchar(max), types nvarchar(20), per nvarchar(10)
)
GO
CREATE TABLE [dbo].[helpdesk_kbase] (
    id int IDENTITY(1,1) PRIMARY KEY, kcatid int, uid int, title nvarchar(200), keyword nvarchar(200), intro nvarchar(1000), addby nvarchar(50), contents nvarchar(max),
    createdate datetime DEFAULT getdate(), updatedate datetime DEFAULT getdate(), click int NOT NULL DEFAULT 0, good int NOT NULL DEFAULT 0, bad int NOT NULL DEFAULT 0, updatetime int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[helpdesk_kbcategory] (
    id int IDENTITY(1,1) PRIMARY KEY, catname nvarchar(100) NOT NULL, parentid int DEFAULT 0, orderid int DEFAULT 0, note nvarchar(1000), types nvarchar(50), path nvarchar(500)
)
GO
CREATE TABLE [dbo].[helpdesk_news] (
    id int IDENTITY(1,1) PRIMARY KEY, catid int, title nvarchar(200), contents nvarchar(max), istop int DEFAULT 0, createdate datetime DEFAULT getdate(), addby nvarchar(50)
)
GO
CREATE TABLE [dbo].[helpdesk_newscat] (
    id int IDENTITY(1,1) PRIMARY KEY, catname nvarchar(100), orderid int DEFAULT 0
)
GO
CREATE TABLE [dbo].[survery_defineactive] (
    id int IDENTITY(1,1) PRIMARY KEY, title nvarchar(200), uid int, username nvarchar(50), begintime datetime, endtime datetime, allowmultivote int DEFAULT 0, ispublicresult int DEFAULT 0, createdate datetime DEFAULT getdate()
)
GO
CREATE TABLE [dbo].[survery_subjects] (
    autoid int IDENTITY(1,1) PRIMARY KEY, id int, activeid int, subject nvarchar(500), types nvarchar(50), typesname nvarchar(50), bad nvarchar(100), mid nvarchar(100), good nvarchar(100),
    mustfilled int DEFAULT 0, issinglerow int DEFAULT 0, col int DEFAULT 0, coin int DEFAULT 0
)
GO
CREATE TABLE [dbo].[survery_options] (
    itemid int IDENTITY(1,1) PRIMARY KEY, id int, activeid int, item nvarchar(200)
)
GO
CREATE TABLE [dbo].[survery_lists] (
    id int IDENTITY(1,1) PRIMARY KEY, treeid int, uid int, activeid int, username nvarchar(100), dept nvarchar(100), email nvarchar(100), mobile nvarchar(100),
    ctrl1 nvarchar(max), ctrl2 nvarchar(max), ctrl3 nvarchar(max), ctrl4 nvarchar(max), ctrl5 nvarchar(max), ctrl6 nvarchar(max), ctrl7 nvarchar(max), ctrl8 nvarchar(max), ctrl9 nvarchar(max), ctrl10 nvarchar(max), ctrl11 nvarchar(max), ctrl12 nvarchar(max), ctrl13 nvarchar(max), ctrl14 nvarchar(max), ctrl15 nvarchar(max), ctrl16 nvarchar(max), ctrl17 nvarchar(max), ctrl18 nvarchar(max), ctrl19 nvarchar(max), ctrl20 nvarchar(max), ctrl21 nvarchar(max), ctrl22 nvarchar(max), ctrl23 nvarchar(max), ctrl24 nvarchar(max), ctrl25 nvarchar(max), ctrl26 nvarchar(max), ctrl27 nvarchar(max), ctrl28 nvarchar(max), ctrl29 nvarchar(max), ctrl30 nvarchar(max), createdate datetime DEFAULT getdate()
)
GO
CREATE TABLE [dbo].[leave_data] (
    id int IDENTITY(1,1) PRIMARY KEY, username nvarchar(50), staffcode nvarchar(50), year int, annualhours int, sickhours int
)
GO
CREATE VIEW [dbo].[v_status] AS
SELECT id, name, color, types, sla, orderid FROM helpdesk_enum WHERE types='status'
GO
CREATE VIEW [dbo].[v_priority] AS
SELECT id, name, color, types, sla, orderid FROM helpdesk_enum WHERE types='priority'
GO
CREATE VIEW [dbo].[v_tickets] AS
SELECT l.*, s.color AS statuscolor, p.color AS priocolor FROM helpdesk_lists l LEFT JOIN v_status s ON s.name = l.status LEFT JOIN v_priority p ON p.name = l.priority
GO
CREATE VIEW [dbo].[v_users] AS
SELECT u.*, r.rolename FROM users_users u INNER JOIN users_usersinroles r ON r.uid = u.uid
GO
CREATE VIEW [dbo].[v_pc] AS
SELECT * FROM helpdesk_pc
GO
CREATE VIEW [dbo].[v_subcat] AS
SELECT * FROM helphesk_categories
GO
-- 一台电脑的硬件或软件明细，形如 名称:值;
CREATE FUNCTION [dbo].[GetPcDetail](@pcid int, @types nvarchar(20))
RETURNS nvarchar(max)
AS
BEGIN
    RETURN (SELECT pname + ':' + pvalue + ';' FROM helpdesk_pc_details WHERE pcid = @pcid AND types = @types ORDER BY id FOR XML PATH(''))
END
GO
INSERT INTO users_roles (rolename) VALUES ('administrators')
INSERT INTO users_roles (rolename) VALUES ('manager')
INSERT INTO users_roles (rolename) VALUES ('supervisor')
INSERT INTO users_roles (rolename) VALUES ('supporter')
INSERT INTO users_roles (rolename) VALUES ('audit')
INSERT INTO users_dept (catname, orderid) VALUES (N'信息部', 1)
INSERT INTO users_users (username, password, displayname, department, email) VALUES ('admin', '7FEF6171469E80D32C0559F88B377245', N'管理员', N'信息部', 'admin@helpdesk.local')
INSERT INTO users_usersinroles (uid, rolename) VALUES (1, 'administrators')
INSERT INTO helpdesk_enum (id, name, color, types, sla, orderid) VALUES (1, 'unsolved', 'red', 'status', 0, 1)
INSERT INTO helpdesk_enum (id, name, color, types, sla, orderid) VALUES (2, 'pending', 'orange', 'status', 0, 2)
INSERT INTO helpdesk_enum (id, name, color, types, sla, orderid) VALUES (3, 'solved', 'green', 'status', 0, 3)
INSERT INTO helpdesk_enum (id, name, color, types, sla, orderid) VALUES (6, 'low', '#999999', 'priority', 72, 1)
INSERT INTO helpdesk_enum (id, name, color, types, sla, orderid) VALUES (7, 'medium', '#3366cc', 'priority', 24, 2)
INSERT INTO helpdesk_enum (id, name, color, types, sla, orderid) VALUES (8, 'high', '#ff9900', 'priority', 8, 3)
INSERT INTO helpdesk_enum (id, name, color, types, sla, orderid) VALUES (9, 'critical', '#ff0000', 'priority', 4, 4)
INSERT INTO helphesk_categories (catname, parentid, orderid, depth) VALUES (N'硬件', 0, 1, 0)
INSERT INTO helphesk_categories (catname, parentid, orderid, depth, uids, usernames) VALUES (N'电脑', 1, 1, 1, ';1;', N';管理员;')
INSERT INTO helphesk_categories (catname, parentid, orderid, depth) VALUES (N'无法开机', 2, 1, 2)
INSERT INTO helpdesk_pc_param (paramname, types, orderid) VALUES (N'在用', 'usestatus', 1)
INSERT INTO helpdesk_pc_param (paramname, types, orderid) VALUES (N'在库', 'usestatus', 2)
INSERT INTO helpdesk_pc_param (paramname, types, orderid) VALUES (N'维修', 'usestatus', 3)
INSERT INTO helpdesk_pc_param (paramname, types, orderid) VALUES (N'报废', 'usestatus', 4)
INSERT INTO helpdesk_pc_param (paramname, types, orderid) VALUES (N'台式机', 'usetype', 1)
INSERT INTO helpdesk_pc_param (paramname, types, orderid) VALUES (N'笔记本', 'usetype', 2)
INSERT INTO helpdesk_pc_param (paramname, types, orderid) VALUES (N'Windows 10', 'os', 1)
INSERT INTO helpdesk_pc_param (paramname, types, orderid) VALUES (N'Office 2016', 'office', 1)
INSERT INTO helpdesk_pc_param (paramname, types, orderid) VALUES (N'打印机', 'assettype', 1)
INSERT INTO helpdesk_pc_param (paramname, types, orderid) VALUES (N'办公软件', 'softtype', 1)
INSERT INTO helpdesk_kbcategory (catname, parentid, orderid, note, types, path) VALUES (N'常见问题', 0, 1, 'all roles;', '', '.1.')
INSERT INTO helpdesk_newscat (catname, orderid) VALUES (N'公告', 1)
GO
