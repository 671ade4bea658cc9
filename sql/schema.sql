-- The program's database: one CREATE TABLE per table that its SQL reads or writes. The start
-- command creates the database from this file when none exists.

-- Alarm messages of the monitored systems, and their history.
CREATE TABLE WBMessages (
    MessageID INTEGER PRIMARY KEY,
    Priority NVARCHAR(50) COLLATE NOCASE,
    SystemName NVARCHAR(255) COLLATE NOCASE,
    ObjectName NVARCHAR(255) COLLATE NOCASE,
    InitialUpdate DATETIME,
    ObjectID NVARCHAR(255) COLLATE NOCASE,
    OperatorName NVARCHAR(255) COLLATE NOCASE,
    AckTime DATETIME,
    AckOperator NVARCHAR(255) COLLATE NOCASE,
    SolvedTime DATETIME,
    SolvedOperator NVARCHAR(255) COLLATE NOCASE,
    SystemID NVARCHAR(255) COLLATE NOCASE,
    Description NVARCHAR(4000) COLLATE NOCASE,
    State NVARCHAR(50) COLLATE NOCASE,
    SolvedMessage NVARCHAR(4000) COLLATE NOCASE,
    Locked BIT DEFAULT 0,
    TimeStamp DATETIME,
    LockedBy NVARCHAR(255) COLLATE NOCASE
);

CREATE TABLE WBMesaAlarmMessageHist (
    MessageID INTEGER,
    ObjectID NVARCHAR(255) COLLATE NOCASE,
    SystemID NVARCHAR(255) COLLATE NOCASE,
    ObjectName NVARCHAR(255) COLLATE NOCASE,
    SystemName NVARCHAR(255) COLLATE NOCASE,
    OperatorName NVARCHAR(255) COLLATE NOCASE,
    DateTime DATETIME,
    Description NVARCHAR(4000) COLLATE NOCASE,
    State NVARCHAR(50) COLLATE NOCASE,
    Locked BIT DEFAULT 0,
    LockTime DATETIME,
    LockedBy NVARCHAR(255) COLLATE NOCASE,
    AckTime DATETIME,
    AckOperator NVARCHAR(255) COLLATE NOCASE,
    SolvedMessage NVARCHAR(4000) COLLATE NOCASE,
    SolvedTime DATETIME,
    SolvedOperator NVARCHAR(255) COLLATE NOCASE,
    ShelveTime DATETIME,
    ShelvePeriod INT,
    ShelveOperator NVARCHAR(255) COLLATE NOCASE,
    -- The system the message belongs to, and its view: 0 current, 1 acknowledged, 2 solved.
    address NVARCHAR(255) COLLATE NOCASE,
    type INT DEFAULT 0
);

-- The real time change signals.
CREATE TABLE TWatchDog (watchDog DATETIME);
CREATE TABLE THitWaitBox_WatchDog (watchDog DATETIME);

-- The collector whose service the cleanup thread checks, and the states it found.
CREATE TABLE THitCollector (IPAddress NVARCHAR(255) COLLATE NOCASE);
INSERT INTO THitCollector (IPAddress) VALUES ('127.0.0.1');

CREATE TABLE THitCollectorState (
    NotifyType INT,
    DateLogged DATETIME,
    ExtendedType INT,
    IPAddress NVARCHAR(255) COLLATE NOCASE,
    EventType INT,
    MessageText NVARCHAR(4000) COLLATE NOCASE,
    Status INT,
    LastDisplay NVARCHAR(50),
    LastDisplayTime NVARCHAR(50),
    Condition INT,
    ConditionDisplay INT
);

-- The users' profiles, by "domain\user" or "user"; AccessLevel 1 is an administrator, 2 a user.
CREATE TABLE UserProfile (
    Qualified NVARCHAR(255) COLLATE NOCASE PRIMARY KEY,
    FirstName NVARCHAR(255),
    CurrentGUID UNIQUEIDENTIFIER,
    AccessLevel INT
);

-- The one row of global settings; the program reads it and only ever updates it.
CREATE TABLE GlobalSettings (
    sdbScanIntervalSec INT,
    sdbScanTimeOutSec INT,
    sdbFirewallRuleName NVARCHAR(255),
    sdbFirewallPortBlocked INT,
    sdbLicensedTo NVARCHAR(255),
    sdbDivertObjectSearchPattern NVARCHAR(255),
    sdbfirewallObjectIgnorePattern NVARCHAR(255),
    sdbMaxAllowedHTTPLogErrors FLOAT,
    sdbForceUserNameToBlock NVARCHAR(255),
    sdbForceUserPasswordToBlock NVARCHAR(255),
    sdbDiskSpaceDivertThreshold INT,
    sdbTimeServer NVARCHAR(255),
    -- The proxy of the internet search: the internet stand-in on this machine.
    Proxy NVARCHAR(255),
    ProxyPort NVARCHAR(10)
);
INSERT INTO GlobalSettings VALUES (300, 30, 'HitWaitBox block', 445, '', '*.log', '', 10, '', '', 90, '127.0.0.1', 'http://127.0.0.1', '8089');

-- Message texts to ignore until a date.
CREATE TABLE IgnoreMessages (
    id INTEGER PRIMARY KEY,
    LogEntry NVARCHAR(4000) COLLATE NOCASE,
    IgnoreUntil DATETIME
);

-- The monitored systems' names, and the objects that the monitoring currently ignores.
CREATE TABLE WBAlias (SystemName NVARCHAR(255) COLLATE NOCASE PRIMARY KEY);
CREATE TABLE IgnoredObjects (
    SystemName NVARCHAR(255) COLLATE NOCASE,
    ObjectID NVARCHAR(255) COLLATE NOCASE
);

-- The solved messages.
CREATE VIEW wbmessages2 AS SELECT * FROM WBMessages WHERE SolvedTime IS NOT NULL;

-- The events logged on the monitored systems, and the administrators' own events.
CREATE TABLE EventType (
    TimeGenerated DATETIME,
    SourceName NVARCHAR(255) COLLATE NOCASE,
    Message NVARCHAR(4000) COLLATE NOCASE,
    EventId INT,
    SystemName NVARCHAR(255) COLLATE NOCASE,
    AdminNote NVARCHAR(255) COLLATE NOCASE
);
CREATE TABLE AdminEvents (
    TimeGenerated DATETIME,
    SourceName NVARCHAR(255) COLLATE NOCASE,
    Message NVARCHAR(4000) COLLATE NOCASE,
    EventId INT,
    SystemName NVARCHAR(255) COLLATE NOCASE,
    Username NVARCHAR(255) COLLATE NOCASE,
    AdminNote NVARCHAR(255) COLLATE NOCASE
);

-- Logged events of the monitored systems, and the events whose internet search is ignored.
CREATE TABLE Eventlog (
    id INTEGER PRIMARY KEY,
    System NVARCHAR(255) COLLATE NOCASE,
    OperatingSystem NVARCHAR(255),
    ServicePack NVARCHAR(255),
    Description NVARCHAR(4000),
    EventSource NVARCHAR(255),
    EventID INT,
    AdmNote NVARCHAR(4000),
    TimesLogged INT
);
CREATE TABLE IgnoreInternetSearch (
    Ident NVARCHAR(4000) COLLATE NOCASE,
    IgnoreUntil DATETIME
);

-- The monitored systems, the monitoring modules, and each system's modules and scans.
CREATE TABLE Server (
    System NVARCHAR(255) COLLATE NOCASE PRIMARY KEY,
    OSArch NVARCHAR(50),
    OSName NVARCHAR(255)
);
CREATE TABLE Modules (
    ModuleID INTEGER PRIMARY KEY,
    ModuleName NVARCHAR(255) COLLATE NOCASE
);
INSERT INTO Modules (ModuleName) VALUES ('ATBatchjobs'), ('Cluster'), ('Database'), ('DiskSpace'), ('DFS'),
    ('EventLog'), ('GlobalHealth'), ('HTTPContentCheck'), ('Logfiles'), ('NetLogonReplication'), ('Ping'),
    ('PrintServers'), ('ProcessChecker'), ('ServicesDevices'), ('TaskScheduler'), ('TCPServicesChecker'),
    ('TimeDifference'), ('TNSPing'), ('VMWareESX'), ('URLChecker');
CREATE TABLE ModuleInventory (
    System NVARCHAR(255) COLLATE NOCASE,
    CurrentInventoryID INT,
    ModuleID INT
);
CREATE TABLE LastScan (
    System NVARCHAR(255) COLLATE NOCASE,
    ModuleID INT,
    ScanSuccessful NVARCHAR(10),
    DateScanned DATETIME
);

-- Per user, the systems ('1') or modules ('2') that the user's views show.
CREATE TABLE UserSettings (
    UserSettingsID INTEGER PRIMARY KEY,
    ModuleSetting NVARCHAR(4000),
    Username NVARCHAR(255) COLLATE NOCASE,
    SystemSetting NVARCHAR(50),
    Custom NVARCHAR(1),
    DROWSSAP NVARCHAR(255)
);

-- The outages of the services, with their impact on the SLA, and the hosts' administrative down
-- times (the availability pages also read them from the Events_Monitor catalog).
CREATE TABLE DisruptionDetails (
    DowntimeIndex INTEGER PRIMARY KEY,
    AffectedHostID NVARCHAR(255) COLLATE NOCASE,
    DowntimeStart DATETIME,
    DowntimeEnd DATETIME,
    Impact BIT DEFAULT 1,
    DowntimeNote4SLA BIT DEFAULT 0
);
CREATE TABLE AdministrativeMessages (
    NoteIndex INTEGER PRIMARY KEY,
    AffectedHostID NVARCHAR(255) COLLATE NOCASE,
    DownTimeStart DATETIME,
    DownTimeEnd DATETIME
);
