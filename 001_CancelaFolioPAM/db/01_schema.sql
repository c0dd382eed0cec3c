-- Tables the pages' SQL reads and writes: schema cydevex = catalog Cydevex, hdpam = catalog HDPAM.
SET client_min_messages = warning;
DROP SCHEMA IF EXISTS cydevex CASCADE;
CREATE SCHEMA cydevex;
DROP SCHEMA IF EXISTS hdpam CASCADE;
CREATE SCHEMA hdpam;
-- user ids and profiles compare case-insensitively, as under SQL Server's default collation
CREATE EXTENSION IF NOT EXISTS citext SCHEMA public;

SET search_path = cydevex, public;
-- dealer numbers (cliente.NumeroCliente and the columns joined to it) are int: the dealer combos add
-- "UNION SELECT -1, ' All dealers'"; the pages' quoted '2344' literals convert as SQL Server would convert them

-- ---- tables of both catalogs (the PAM menus run the bike reports on HDPAM through Session["Cx"])
CREATE TABLE cliente (
  cliente int PRIMARY KEY, numerocliente int NOT NULL, razonsocial varchar(100),
  grupousuarios varchar(30), email varchar(200), transittime int);

CREATE TABLE usuariosweb (
  userid citext PRIMARY KEY, password varchar(50), nombre varchar(100), perfil citext,
  grupousuarios varchar(30), dealerno int, useremail varchar(200), bloqueado varchar(1));

CREATE TABLE familiapt (familiapt int PRIMARY KEY, descripcion varchar(100));

CREATE TABLE producto (
  producto int PRIMARY KEY, claveproducto varchar(30), descripcion varchar(200), familiapt int);

CREATE TABLE idiomaproducto (producto int NOT NULL, descripcion varchar(200));

CREATE TABLE asn (
  añoasn int NOT NULL, folioasn int NOT NULL, numerodocumento varchar(30),
  orderingdealer int, taggeddealer int, status varchar(20),
  dateshipped timestamp, datereceivedinwarehouse timestamp, invoicedate timestamp, favisosplit timestamp,
  controlfh varchar(30), causaderetraso int,
  PRIMARY KEY (añoasn, folioasn));

CREATE TABLE asndetalle (
  añoasn int NOT NULL, folioasn int NOT NULL, producto int, serie varchar(30), "fo#" varchar(30),
  model int, color varchar(50), wheel varchar(50), securitysystem varchar(50), configid varchar(50),
  bikestatus int, plannedbuilddate timestamp,
  statusshippedfrommexicanborder varchar(100), commentsshippedfrommexicanborder varchar(255),
  statusreceivedbydealer varchar(100), commentsreceivedbydealer varchar(255),
  datereceivedbydealer timestamp, dateselling timestamp, commentsselling varchar(255),
  pamstatus int, ordernumber varchar(30), customerponumber varchar(30), invoicelinenum int,
  cantidad int, quantitysplit int, quantityshippedfromuswarehouse int, reasonforsplit int,
  countryoforigin varchar(3), uniteprice numeric(14,2), totalvalueofline numeric(14,2),
  dateshippedfrommexicanborder timestamp, customsreleasedate timestamp, dateshippedfromuswarehouse timestamp,
  carrier varchar(50), pronumber varchar(50), fhihtscode varchar(20), hts varchar(20));

CREATE TABLE existenciaserielote (
  almacen int NOT NULL, producto int NOT NULL, consecutivo int NOT NULL, serie varchar(30), cantidad int,
  "fo#" varchar(30), modelyear int, color varchar(50), wheel varchar(50), securitysystem varchar(50),
  PRIMARY KEY (almacen, producto, consecutivo));

CREATE TABLE entrada (
  almacen int NOT NULL, añoept int NOT NULL, entradapt int NOT NULL,
  fllegada timestamp, fentrada timestamp, numerocontrol varchar(30),
  PRIMARY KEY (almacen, añoept, entradapt));

CREATE TABLE detalleentrada (
  almacen int NOT NULL, añoept int NOT NULL, entradapt int NOT NULL, producto int NOT NULL, consecutivo int NOT NULL);

CREATE TABLE pedido (
  empresa int NOT NULL, pedido int NOT NULL, añoped int NOT NULL, cliente int, clientepedido int,
  pedidocliente varchar(30), origen varchar(1), status varchar(20), scaneado varchar(1),
  PRIMARY KEY (empresa, pedido, añoped));

CREATE TABLE detallepedido (empresa int NOT NULL, pedido int NOT NULL, añoped int NOT NULL, producto int);

CREATE TABLE pedidoapartadopt (
  empresa int NOT NULL, pedido int NOT NULL, añoped int NOT NULL, almacen int, producto int, consecutivo int);

CREATE TABLE apartadopt (almacen int NOT NULL, producto int NOT NULL, consecutivo int NOT NULL);

CREATE TABLE salida (
  almacen int NOT NULL, añospt int NOT NULL, salidapt int NOT NULL, status varchar(20),
  PRIMARY KEY (almacen, añospt, salidapt));

CREATE TABLE detallesalida (
  almacen int NOT NULL, añospt int NOT NULL, salidapt int NOT NULL, producto int NOT NULL, consecutivo int NOT NULL);

CREATE TABLE datosexternoshd (
  vin varchar(30) NOT NULL, nodealer int, bikevalue numeric(14,2), invoicenumber varchar(30),
  pedimentonumber varchar(30), mexicanfreightbill varchar(30), datecrossedintomexico timestamp,
  customsreleasedate timestamp, dateshippedformmexicanborder timestamp, dateoutwarehouse timestamp);

DO $$
DECLARE t text;
BEGIN
  FOR t IN SELECT tablename FROM pg_tables WHERE schemaname = 'cydevex' AND tablename <> 'usuariosweb' LOOP
    EXECUTE format('CREATE TABLE hdpam.%I (LIKE cydevex.%I INCLUDING ALL)', t, t);
  END LOOP;
END $$;
-- one table of web users: HDPAM's shows (and writes) the rows the logins read in Cydevex
CREATE VIEW hdpam.usuariosweb AS SELECT * FROM cydevex.usuariosweb;

-- ---- Cydevex only
CREATE TABLE bikesreadytoimporttemp (
  vin varchar(30), consignee varchar(100), destination varchar(100), comments varchar(255));

CREATE TABLE reportesweb (
  usuario varchar(20), campos varchar(200), dealernumber varchar(10), familia varchar(10), modelo varchar(10),
  clearencedateini timestamp, clearencedatefin timestamp, dateinini timestamp, dateinfin timestamp,
  dateoutini timestamp, dateoutfin timestamp, hdnumber varchar(30), fconsulta timestamp,
  email varchar(200), referencia varchar(30));

-- ---- HDPAM only (PAM: parts and accessories)
SET search_path = hdpam, public;

-- orderingdealer is char(5): see the + operator above; CantRenglon is decimal(9,2): the pages cast it to int, cut
-- its text's last 3 characters ('12.00') and compare it with numbers, which only a decimal column takes all of;
-- the pages read the description as DesEsp and, in one query, as DescEsp: one value under both names
CREATE TABLE asppam (
  pedimento varchar(30), orderingdealer char(5), invoicenumber varchar(30), partno varchar(30),
  ordernumber varchar(30), lineitemnumber int, desesp varchar(200),
  descesp varchar(200) GENERATED ALWAYS AS (desesp) STORED,
  cantrenglon numeric(9,2), quantityreceivedatdealer int, cantidaddañada int, namereceivedatdealer varchar(100),
  frecibodealer timestamp, pod varchar(100), uomcomercializacion varchar(20));

CREATE TABLE entradascannerpam (
  nofactura varchar(30), producto int, partida int, cantidadscanner int, ubicacion varchar(30), frecibofactura timestamp);

CREATE TABLE paisesiso (digitcode2 varchar(2) PRIMARY KEY, digitcode3 varchar(3));

CREATE TABLE reasonforsplit (reason int PRIMARY KEY, description varchar(100));

CREATE TABLE partd (itmid varchar(30), slscls varchar(20), prftcntr varchar(20), prdgrp varchar(20));

CREATE TABLE cisplit2010agrupada (dealer varchar(100), invoice varchar(30), partno varchar(30), cantidad int);

CREATE TABLE split2010backup (
  invoiceno varchar(30), partno varchar(30), qty int, datereceivedatfhi timestamp, fhihtscode varchar(20));

CREATE TABLE subereturnedtoace2010 (
  invoice varchar(30), partnumber varchar(30), quantityshipped int, dateshippedfromuswarehouse timestamp,
  carrier varchar(50), pronumber varchar(50));

CREATE TABLE reporteweb (finicial timestamp, ffinal timestamp, email varchar(200), status varchar(1));

CREATE TABLE bitacorapod (
  pedimento varchar(30), dealer varchar(10), evento varchar(20), nombre varchar(100), fevento timestamp);

CREATE TABLE causaretraso (causaretraso int PRIMARY KEY, descripcion varchar(100));
