-- The capture file's tables (made into netflow.mdb at build time).
-- FlowTime holds DateTime ticks (local time); Direction is 0 for In, 1 for Out.
CREATE TABLE Flows (
    FlowTime INTEGER NOT NULL,
    InterfaceIndex INT NOT NULL,
    Direction INT NOT NULL,
    SourceAddress TEXT NOT NULL,
    DestAddress TEXT NOT NULL,
    SourcePort INT NOT NULL,
    DestPort INT NOT NULL,
    Protocol INT NOT NULL,
    Bytes INTEGER NOT NULL,
    Packets INTEGER NOT NULL
);
CREATE INDEX FlowsByInterface ON Flows (InterfaceIndex, Direction, FlowTime);

-- The DNS name of each endpoint address (the address itself when it has none).
CREATE TABLE Hosts (
    Address TEXT NOT NULL PRIMARY KEY,
    HostName TEXT NOT NULL
);

CREATE TABLE ServicePorts (
    Port INT NOT NULL,
    Protocol INT NOT NULL,
    ServiceName TEXT NOT NULL,
    PRIMARY KEY (Port, Protocol)
);
