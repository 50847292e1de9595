-- The LorriVio tables that the service reads and writes, on PostgreSQL. EF Core quotes the
-- upper-case names it maps; AuthService's raw query does not, so its names fold to lower case.
CREATE SCHEMA IF NOT EXISTS "FRITOMES3_DEV";

CREATE TABLE IF NOT EXISTS "FRITOMES3_DEV"."RNDT_SP" (
    "SP" numeric NOT NULL,
    "SP_VERSION" numeric NOT NULL,
    "DESCRIPTION" varchar(50) NOT NULL,
    "SS" numeric,
    "ALLOW_MODIFY" char(1) NOT NULL,
    "ACTIVE" char(1) NOT NULL,
    "LAST_COMMENT" varchar(500),
    PRIMARY KEY ("SP", "SP_VERSION")
);

CREATE TABLE IF NOT EXISTS "FRITOMES3_DEV"."RNDT_SP_IC" (
    "SP" numeric NOT NULL,
    "SP_VERSION" numeric NOT NULL,
    "IC" numeric NOT NULL,
    "IC_SHORT_DESC" varchar(50) NOT NULL,
    "ICNODE" numeric NOT NULL,
    "IP_VERSION" numeric,
    "SS" numeric,
    PRIMARY KEY ("SP", "SP_VERSION", "IC", "ICNODE")
);

CREATE TABLE IF NOT EXISTS "FRITOMES3_DEV"."RNDT_SP_II" (
    "SP" numeric NOT NULL,
    "SP_VERSION" numeric NOT NULL,
    "IC" numeric NOT NULL,
    "ICNODE" numeric NOT NULL,
    "II" numeric NOT NULL,
    "II_SHORT_DESC" varchar(50),
    "IINODE" numeric NOT NULL,
    "IE_VERSION" numeric,
    "IIVALUE" varchar(50),
    "SS" numeric,
    PRIMARY KEY ("SP", "SP_VERSION", "IC", "ICNODE", "II", "IINODE")
);

CREATE SCHEMA IF NOT EXISTS fritomes3_ent2;

CREATE TABLE IF NOT EXISTS fritomes3_ent2.sys_user (login varchar(100) NOT NULL, password varchar(100) NOT NULL);

CREATE TABLE IF NOT EXISTS fritomes3_ent2.rndt_user (login varchar(100) NOT NULL);
